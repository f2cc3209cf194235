using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// Card change payload: oldCardNo, newCardNo, the amount, and the package items in items. type
    /// is a plain int code.
    /// </summary>
    public class ChgVipPrint
    {
        /// <summary>
        /// 原卡号
        /// </summary>
        public string oldCardNo { get; set; }
        /// <summary>
        /// 客人姓名
        /// </summary>
        public string guestName { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public double amount { get; set; }
        /// <summary>
        /// 新卡号
        /// </summary>
        public string newCardNo { get; set; }
        /// <summary>
        /// 操作工号
        /// </summary>
        public string operCode { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string operName { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public string createTime { get; set; }
        /// <summary>
        /// 备注 
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 卡类型
        /// </summary>
        public string cardType { get; set; }
        /// <summary>
        /// 迁移项目列表
        /// </summary>
        public List<VipItemCountDto> items { get; set; }
    }
    /// <summary>
    /// One migrated line. totalNum counts the units of serverItemName moved within pkgName.
    /// </summary>
    public class VipItemCountDto
    {
        /// <summary>
        /// 项目名称
        /// </summary>
        public string pkgName { get; set; }
        /// <summary>
        /// 服务项目名称
        /// </summary>
        public string serverItemName { get; set; }
        /// <summary>
        /// 迁移数量
        /// </summary>
        public int totalNum { get; set; }
    }
}
