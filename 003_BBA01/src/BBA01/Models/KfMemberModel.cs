/*
 * Holds one member record for Newtonsoft.Json. The [JsonIgnore] properties are aliases that read
 * and write other fields, so only the fields they wrap appear in JSON. Writing an alias changes
 * the field behind it, and the reverse.
 */
using Newtonsoft.Json;
namespace BBA01.Models
{
    /// <summary>
    ///     客房成员模型
    /// </summary>
    public class KfMemberModel
    {
        public string id { get; set; }
        /// <summary>
        ///     证件类型
        /// </summary>
        public string cardTypeId { get; set; }
        /// <summary>
        ///     证件编号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        ///     手机号码
        /// </summary>
        public string phone { get; set; }
        /// <summary>
        ///     姓名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        ///     证件类型
        /// </summary>
        public string cardType { get; set; }
        /// <summary>
        ///     金额
        /// </summary>
        public double amount { get; set; }
        public string roomNo { get; set; }
        [JsonIgnore]
        public string MemberNo { get => cardNo; set => cardNo = value; }
        [JsonIgnore]
        public string MemberName { get => name; set => name = value; }
        [JsonIgnore]
        public string GroupNo { get => cardTypeId; set => cardTypeId = value; }
        public string InteNo { get; set; }
        public string InteName { get; set; }
        /// <summary>
        /// 开房入住: 查询条件 (卡号 / 手机), 操作员, 时段
        /// </summary>
        public string MemberKey { get; set; }
        public string ToOperName { get; set; }
        public string StaffId { get; set; }
        public string ResetPassword { get; set; }
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// 会员的证件 (类型编码, 号码)
        /// </summary>
        public string idType { get; set; }
        /// <summary>
        /// idCard is kept apart from cardNo, and only MemberIdcard wraps it.
        /// </summary>
        public string idCard { get; set; }
        [JsonIgnore]
        public string MemberPhone { get => phone; set => phone = value; }
        [JsonIgnore]
        public SysCodeModel MemberIdType => new SysCodeModel { code = idType };
        [JsonIgnore]
        public string MemberIdcard { get => idCard; set => idCard = value; }
    }
}
