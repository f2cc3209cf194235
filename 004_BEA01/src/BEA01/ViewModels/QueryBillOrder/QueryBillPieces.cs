/*
 * Supplies the bill query screens with result and row shapes, refund and online payment data
 * models, UI helpers and settings lookup. ExcuteWait wraps an async action in the loading overlay
 * and turns any exception into a log entry and a message box. SettingsHelper reads appSettings
 * first and falls back to built-in defaults for borders, font sizes and the charging type;
 * getMonestatus reads the MoneyLine setting through it. TimeSpanConvert turns a duration in hours,
 * seconds or minutes into milliseconds, QueryDataHelper builds a one-bill group, and the request
 * names for bill detail and cancellation are declared here.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using System.Windows;
using BEA01.Models.QueryBillOrder;
using BN_Utils;
using BN_Utils.Helpers;

namespace BEA01.ViewModels.QueryBillOrder
{
    /// <summary>
    /// 查询的应答: IsExcuteSuccess 时 data 为结果, 否则 ErrorMessage 为原因
    /// </summary>
    public class QueryResult<T>
    {
        /// <summary>
        /// Defaults to true, so a result counts as successful until something sets it to false.
        /// </summary>
        public bool IsExcuteSuccess { get; set; } = true;
        public string ErrorMessage { get; set; }
        public T data { get; set; }
    }

    /// <summary>
    /// 收银记录的一行 (一张已结的账单)
    /// </summary>
    public class CashierRow
    {
        public string code { get; set; }
        public string subOrder { get; set; }
        public string items { get; set; }
        public double amt { get; set; }
        public int printRow { get; set; }
        public string staffMName { get; set; }
        public string taxNo { get; set; }
        public string time { get; set; }
    }

    /// <summary>
    /// 账单的线上支付与退款状态
    /// </summary>
    public class JzRefundModel
    {
        public int jzRefund { get; set; }
        public string logId { get; set; }
        public OnLinePayModel hideBtnData { get; set; }
        public string hideBtn { get; set; }
        public double money { get; set; }
        public int UseItemGroup { get; set; }
        public string TaxNo { get; set; }
        public string Align_goods_no { get; set; }
        public string transitionId { get; set; }
        public string tradeTypeId { get; set; }
        public string chWorkNo { get; set; }
        public string refundRemark { get; set; }
        public int chStatus { get; set; }
        public int afterChStatus { get; set; }
        public string payTime { get; set; }
        public string logName { get; set; }
        public string chargeName { get; set; }
        public List<CHRefundAttach> chRefundAttachList { get; set; }
        public List<CleanCrystalOrderItemModel> cleanCrystalOrderItemList { get; set; }
        public List<CleanCrystalNewOrderMasterModel> cleanCrystalNewOrderMasterList { get; set; }
    }

    /// <summary>
    /// 线下支付明细
    /// </summary>
    public class OnLinePayItemModel
    {
        public string align_goods_no { get; set; }
        public string TaxNo { get; set; }
        public string StaffNo { get; set; }
        public string code { get; set; }
        public string TransitionId { get; set; }
        public string tradeTypeId { get; set; }
        public string refundRemark { get; set; }
        public int firstSessionResult { get; set; }
        public int chStatus { get; set; }
        public string startTime { get; set; }
    }

    public class CleanCrystalOrderItemModel
    {
        public string items { get; set; }
    }

    public class CleanCrystalNewOrderMasterModel
    {
        public string orderNo { get; set; }
    }

    public class CHRefundAttach
    {
        public string availableCredit { get; set; }
    }

    public class CHRefundLogData
    {
        public List<CHRefundLog> CHRefundLogList { get; set; } = new List<CHRefundLog>();
    }

    public class CHRefundLog
    {
        public int SessionResult { get; set; }
        public int RefundResult { get; set; }
    }

    public class OrderRefundState
    {
        public string align_order_id { get; set; }
        public string align_goods_no { get; set; }
        public int is_bydt { get; set; }
        public int under_return { get; set; }
    }

    /// <summary>
    /// 收银记录: 账单号与操作记录
    /// </summary>
    public class CashierHisItemModel
    {
        public string code { get; set; }
        public string CookeLog { get; set; }
    }

    public class OtherMessage
    {
        public string vip { get; set; }
        public string vipNo { get; set; }
        public string bdOrderNo { get; set; }
    }

    public class BigRowData
    {
        public List<Models.BillCheckOutModel.RegisterRowModel> DultData { get; set; } = new List<Models.BillCheckOutModel.RegisterRowModel>();
        public List<OrderItemModel> BigItemData { get; set; } = new List<OrderItemModel>();
    }

    public class ContactInfo
    {
        public string contactPhone { get; set; }
        public string contactName { get; set; }
        public string contactAddress { get; set; }
        public string netAddress { get; set; }
    }

    public class MarketSource
    {
        public string sourceName { get; set; }
        public string marketName { get; set; }
    }

    public class ValueData
    {
        public string value { get; set; }
    }

    public class MoneyData
    {
        public List<Models.BillOperatorModel.PayMethodModel> PayMethodList { get; set; } = new List<Models.BillOperatorModel.PayMethodModel>();
    }

    /// <summary>
    /// 等待框中执行; 出错时提示
    /// </summary>
    public class PublicUtility
    {
        /// <summary>
        /// Exceptions are logged with msg as the text and their message is shown, then they are
        /// swallowed, so awaiting ExcuteWait does not throw because of the action; the overlay
        /// closes in every case.
        /// </summary>
        public static async Task ExcuteWait(string msg, Func<Task> action)
        {
            UIHelper.ShowLoading();
            try
            {
                // Awaited inside the try, so exceptions from both the synchronous part and the
                // awaited task reach the catch.
                await action();
            }
            catch (Exception ex)
            {
                LogHelper.Error(msg, ex);
                MessageBoxDlg.MessageBoxDlg.Show(ex.Message);
            }
            finally
            {
                UIHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 金额的显示线路 (设定 MoneyLine; SL 为虚拟账户线路)
        /// </summary>
        public MoneyStatus getMonestatus(string name)
        {
            // MoneyLine has no built-in default, so without an appSettings entry Line is null.
            return new MoneyStatus { Line = SettingsHelper.Get<string>("MoneyLine") };
        }
    }

    public class MoneyStatus
    {
        public string Line { get; set; }
    }

    public enum MouseRightMenuEnum
    {
        CancelApply,
        Alter,
        ReTransfer
    }

    /// <summary>
    /// 右键菜单项
    /// </summary>
    public class MouseRightMenuItem
    {
        public MouseRightMenuItem(MouseRightMenuEnum type, string name)
        {
            this.Type = type;
            this.Name = name;
        }

        /// <summary>
        /// Type and Name are fixed at construction.
        /// </summary>
        public MouseRightMenuEnum Type { get; }
        public string Name { get; }
    }

    /// <summary>
    /// 账单明细的一行: 类型 (ServiceType) 与内容
    /// </summary>
    public class OrderDetailRow
    {
        public OrderDetailRow(Iservices.Enums.ServiceType_MEMU_SERVICE_TRADE_PARKING_ORDER type, object item)
        {
            // Stored as the enum's int value; Item is untyped, so readers must cast it according
            // to ServiceType.
            this.ServiceType = (int)type;
            this.Item = item;
        }

        public int ServiceType { get; }
        public object Item { get; }
    }

    /// <summary>
    /// 账单明细的数据: 查询到的账单行与线上支付
    /// </summary>
    public class QueryBillDetailModel
    {
        public List<BillItemViewMode> SourceBillOrder { get; set; }
        public List<OnLinePayModel> SourceOnLinePayList { get; set; }
    }

    /// <summary>
    /// 界面设定 (App.config appSettings 覆盖下面的默认值)
    /// </summary>
    public static class SettingsHelper
    {
        /// <summary>
        /// Keys not listed here and absent from appSettings give default(T).
        /// </summary>
        private static readonly Dictionary<string, string> defaults = new Dictionary<string, string>
        {
            { CommonConstants.BorderBrush, "#FFDDDDDD" }, { CommonConstants.BorderThickness, "1" },
            { CommonConstants.SmallFontSize, "12" }, { CommonConstants.MediumFontSize, "14" }, { CommonConstants.TitleFontSize, "18" },
            { CommonConstants.LargeFontSizeForPostiveNumber, "24" }, { CommonConstants.LargeFontSizeForNegativeNumber, "24" },
            { SettingConstants.MICHARGING_TYPE, "1" }
        };

        public static T Get<T>(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            // An appSettings entry wins even when a default exists; the default is used only when
            // the key is absent from appSettings.
            if (value == null && !defaults.TryGetValue(key, out value))
            {
                // default(T) is null for strings, 0 for numbers and false for bool.
                return default(T);
            }
            // Convert.ChangeType uses the current culture and throws FormatException for text that
            // does not fit T: Get<int>(SmallFontSize) with no config entry gives 12, but a value
            // of "12px" would throw.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }

    /// <summary>
    /// Key names shared by appSettings and the SettingsHelper defaults.
    /// </summary>
    public static class CommonConstants
    {
        public const string BorderBrush = "BorderBrush";
        public const string BorderThickness = "BorderThickness";
        public const string SmallFontSize = "SmallFontSize";
        public const string MediumFontSize = "MediumFontSize";
        public const string TitleFontSize = "TitleFontSize";
        public const string LargeFontSizeForPostiveNumber = "LargeFontSizeForPostiveNumber";
        public const string LargeFontSizeForNegativeNumber = "LargeFontSizeForNegativeNumber";
    }

    public static class SettingConstants
    {
        /// <summary>
        /// 收费方式: 1 收银台 (默认)
        /// </summary>
        public const string MICHARGING_TYPE = "MichargingType";

        /// <summary>
        /// 小票打印机
        /// </summary>
        public const string MI_MPA_PRINTER = "ReceiptPrinter";
    }

    public static class Constants
    {
        public static class HelpTips
        {
            public const string QUERY = "";
        }
    }

    /// <summary>
    /// 同一组的账单: 每张账单自成一组
    /// </summary>
    public static class QueryDataHelper
    {
        public static List<BillItemViewMode> GetGroupedData(string plateNo, string outParkingId, int type)
        {
            // Only billItemNo is set, from outParkingId; every other field keeps its default, e.g.
            // Paid true and Status Normal.
            return new List<BillItemViewMode> { new BillItemViewMode { billItemNo = outParkingId } };
        }
    }

    public static class ApplicationInfoHelper
    {
        /// <summary>
        /// Null when there is no application or no main window; it is typed object, so it must be
        /// cast before use.
        /// </summary>
        public static object mainViewModel => Application.Current?.MainWindow?.DataContext;
    }

    /// <summary>
    /// 时长文字 (单位 M 分钟, H 小时, S 秒) 的毫秒数
    /// </summary>
    public static class TimeSpanConvert
    {
        public static double Parse(string text, string unit)
        {
            // Parses with the current culture; unparseable text gives 0 ms.
            if (!double.TryParse(text, out double value))
            {
                return 0;
            }
            // Any unit other than H or S, including null, counts as minutes: "1.5" with H gives
            // 5,400,000, "90" with S gives 90,000 and "30" with unit "X" gives 1,800,000.
            switch (unit)
            {
                case "H": return TimeSpan.FromHours(value).TotalMilliseconds;
                case "S": return TimeSpan.FromSeconds(value).TotalMilliseconds;
                default: return TimeSpan.FromMinutes(value).TotalMilliseconds;
            }
        }
    }

    public enum ReceiptType
    {
        Receipt,
        ParkingSlip
    }
}

namespace BEA01.Models.BillCheckOutModel
{
    /// <summary>
    /// 入住登记行
    /// </summary>
    public class RegisterRowModel
    {
        public string code { get; set; }
        public double amount { get; set; }
    }
}

namespace BEA01.Iservices
{
    /// <summary>
    /// 账单明细与作废的请求名
    /// </summary>
    public static class UrlHelper
    {
        public static class BEA01UrlProvider
        {
            public const string ORDERDETAIL = "bea01/getorderdetail";
            public const string CANCELORDER = "bea01/cancelbill";
        }
    }
}
