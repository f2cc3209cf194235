/*
 * Groups constants for the card-sale screens: a topic name, payment type names keyed by type
 * number, the page value used for Enter-key lookups, and the staff record returned by a lookup by
 * staff number.
 */
using System.Collections.Generic;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 售卡用的常量
    /// </summary>
    public static class Contants
    {
        /// <summary>
        /// 售卡后通知其它终端的主题
        /// </summary>
        public const string PARE_ID = "member_update";

        /// <summary>
        /// 支付类型的名称 (66 其它)
        /// </summary>
        public static readonly Dictionary<int, string> ServePayaMethods = new Dictionary<int, string>
        {
            { 1, "现金" }, { 2, "银行卡" }, { 3, "微信" }, { 4, "支付宝" }, { 5, "会员卡" },
            { 7, "银联" }, { 8, "付款码" }, { 9, "券" }, { 10, "线上" }, { 66, "其它" },
        };
    }

    /// <summary>
    /// 回车查找的页面
    /// </summary>
    public enum MCPageEnum
    {
        Staff
    }

    /// <summary>
    /// 按工号查到的员工
    /// </summary>
    public class StaffInfo
    {
        public string no { get; set; }

        public string name { get; set; }
    }
}
