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
    }
}
