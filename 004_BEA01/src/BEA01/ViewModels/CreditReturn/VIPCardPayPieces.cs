/*
 * Supports member-card payment with reader control, amount parsing and checks, value conversions
 * and the member card record. BaseForm puts the member card handler into reading with the given
 * executor, and IDCardHelper.OpenPort stops reading. VIPCardPayRule validates a requested card
 * payment against the unpaid sum and the card balance, and returns a message or null.
 * VIPCardViewModel holds one card's fields as strings and works out from them whether stored value
 * may be used. The member operation view models and window-root helpers are minimal: getClass
 * builds a fresh instance and isVisble returns false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using BN_Utils;
using BN_Utils.Utils.MemberCard;

namespace BEA01.ViewModels.CreditReturn
{
    /// <summary>
    /// 开始为会员卡支付读会员卡 (设定的会员卡读卡器)
    /// </summary>
    public class BaseForm
    {
        /// <summary>
        /// Reading starts as a side effect of construction; IDCardHelper.OpenPort stops it again.
        /// </summary>
        public BaseForm(IMemberCardExecute execute)
        {
            MemberCardHandler.SetReadMode(execute);
        }
    }

    /// <summary>
    /// 重新读卡前先停下读卡
    /// </summary>
    public class IDCardHelper
    {
        public void OpenPort()
        {
            MemberCardHandler.StopReadMode();
        }
    }

    /// <summary>
    /// 文字中的金额
    /// </summary>
    public class MoneyHelper
    {
        public double DoubleMoney(string text)
        {
            // Takes the first signed decimal number in the text, e.g. "balance -12.50" gives
            // -12.5, and text with no digits gives 0. Parsing is culture-invariant, so '.' is
            // always the decimal point.
            Match m = Regex.Match(text ?? string.Empty, @"-?\d+(\.\d+)?");
            return m.Success ? double.Parse(m.Value, CultureInfo.InvariantCulture) : 0;
        }
    }

    /// <summary>
    /// 会员卡查询的结果代码
    /// </summary>
    public enum ResultCode
    {
        Success = 0
    }

    public static class VIPValueExtensions
    {
        public static string AsToString(this object value)
        {
            // Null gives an empty string rather than null.
            return value?.ToString() ?? string.Empty;
        }

        public static double AsToDouble(this object value)
        {
            // Conversion rules, including those for null or non-numeric text, are the ones in
            // Common.Global.ObjectToDouble.
            return Common.Global.ObjectToDouble(value);
        }

        /// <summary>
        /// 金额文字 (两位小数)
        /// </summary>
        public static string AsMoney(this double value)
        {
            return Common.Global.ToMoney(value);
        }
    }

    /// <summary>
    /// 会员卡付款的金额: 大于 0, 不多于未付, 不多于卡内余额
    /// </summary>
    public static class VIPCardPayRule
    {
        /// <summary>
        /// The checks run in order and the first failure's message is returned; null means the
        /// amount is acceptable, and money then holds it. TryParse uses the current culture and
        /// leaves money at 0 when it fails.
        /// </summary>
        public static string Check(string inputMoney, string cardBalance, double unpaid, out double money)
        {
            if (!double.TryParse(inputMoney, out money) || money <= 0)
            {
                return "请输入支付金额";
            }
            // Unpaid is rounded to cents first, e.g. unpaid 20.004 becomes 20.00, so 20.00 passes
            // and 20.01 is refused.
            if (money > Math.Round(unpaid, 2))
            {
                return "支付金额不能大于未付金额";
            }
            // An amount equal to the balance is allowed: a balance of "30" accepts 30 and refuses
            // 30.01.
            if (money > cardBalance.AsToDouble())
            {
                return "会员卡余额不足";
            }
            return null;
        }
    }

    /// <summary>
    /// 会员卡的可用品类
    /// </summary>
    public class VipItemWhiteList
    {
        public string SupplierCode { get; set; }
        public string ItemCode { get; set; }
        public string ItemColumnName { get; set; }
    }

    /// <summary>
    /// 会员卡上的会员操作 (改手机、换卡、挂失、解挂、换主卡、换会员): 结账中不提供, 菜单中不显示
    /// </summary>
    public class MemberOperateViewModel
    {
        /// <summary>
        /// Returns a new T on every call.
        /// </summary>
        public static T getClass<T>(WindowRootService service) where T : MemberOperateViewModel, new()
        {
            return new T();
        }

        public bool isVisble(bool isLoss)
        {
            return false;
        }
    }

    public class ChangeMobileOperateViewModel : MemberOperateViewModel { }
    public class ChangeMemberCardViewModel : MemberOperateViewModel { }
    public class LossMemberViewModel : MemberOperateViewModel { }
    public class ReMemberOperatorViewModel : MemberOperateViewModel { }
    public class ChangeMainMemberViewModel : MemberOperateViewModel { }
    public class ExchangeMemberViewModel : MemberOperateViewModel { }

    /// <summary>
    /// 会员操作窗口的所有者
    /// </summary>
    public class WindowRootService
    {
    }

    public static class BaseService
    {
        /// <summary>
        /// Hands out a new WindowRootService on every call; CreateInstance returns the same
        /// instance it is given.
        /// </summary>
        public static WindowRootService getRootTopService()
        {
            return new WindowRootService();
        }

        public static WindowRootService CreateInstance(WindowRootService service)
        {
            return service;
        }
    }

    public static class CommonConst
    {
        /// <summary>
        /// Window ids for the member operation dialogs, one for each operation view model.
        /// </summary>
        public static class WindowId
        {
            public const string ChangeMobileOperateViewModel = "ChangeMobileOperate";
            public const string ChangeMemberCardViewModel = "ChangeMemberCard";
            public const string LossMemberCardViewModel = "LossMemberCard";
            public const string ReMemberOperatorViewModel = "ReMemberOperator";
            public const string ChangeMainMemberViewModel = "ChangeMainMember";
            public const string ExchangeMemberViewModel = "ExchangeMember";
        }
    }

    public partial class VIPCardViewModel
    {
        /// <summary>
        /// 会员卡列表中的一张 (JSON)
        /// </summary>
        public VIPCardViewModel()
        {
        }

        // 会员卡列表的字段
        public string cardNo { get; set; }
        public string cardUid { get; set; }
        public string qrID { get; set; }
        public string memberName { get; set; }
        public string mobile { get; set; }
        public string sexFlag { get; set; }
        public string personalSalutation { get; set; }
        public string PositionName { get; set; }
        public string isMain { get; set; }
        public string memberFlag { get; set; }
        public string memberCreditFlag { get; set; }
        public string phoneVerifyFlag { get; set; }
        public string holdBillBatchFlag { get; set; }
        public string linkRelation { get; set; }
        public string linkRelationCn { get; set; }
        public string unpaidOrderFlag { get; set; }
        public string dailyConsumeLimit { get; set; }
        public string basicCreditDays { get; set; }
        public string monthaccapresent { get; set; }
        public string monthamt { get; set; }
        public string monthcapamt { get; set; }
        public string monthAmt { get; set; }
        public string dailyAmt { get; set; }
        public string creditLimit { get; set; }
        public string creditBalance { get; set; }
        public string overdueBalance { get; set; }
        /// <summary>
        /// Balances and limits arrive as text; numeric use goes through AsToDouble, as
        /// CanUseBalance does.
        /// </summary>
        public string cardBalance { get; set; }
        public string cardBalance2 { get; set; }
        public string cardBalance3 { get; set; }
        public string cardBalance4 { get; set; }
        public string cardBalance5 { get; set; }
        public string freebalance { get; set; }
        public string temporaryFreeBalance { get; set; }
        public string cardBalanceTotal { get; set; }
        public string cardBalance4Total { get; set; }
        public string TotalMoney { get; set; }
        public List<VipItemWhiteList> vipItemWhiteLists { get; set; } = new List<VipItemWhiteList>();

        /// <summary>
        /// 欠款 (未清算 + 逾期) 不超过赊销额度时仍可用储值
        /// </summary>
        public bool CanUseBalance
        {
            // Adds cardBalance4Total and overdueBalance and compares the sum with creditLimit,
            // where equality counts as usable: 300 + 50 against a limit of 350 is allowed, 300 +
            // 60 is not.
            get { return cardBalance4Total.AsToDouble() + overdueBalance.AsToDouble() <= creditLimit.AsToDouble(); }
        }
    }
}

namespace BN_Utils.Common
{
    public static class CommUtil
    {
        public static bool IsNotNull(object value)
        {
            // Only null counts as absent; an empty string or zero is reported as present.
            return value != null;
        }
    }
}
