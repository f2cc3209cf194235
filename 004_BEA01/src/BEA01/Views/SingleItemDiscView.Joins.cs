/*
 * Gathers helpers for the single-item discount window: input length limits, the discount data and
 * a sender that logs it as JSON, a text lookup that builds format strings from keys, a message
 * dialog factory, and a holder for an after-close callback. ShareViewModel and ConfigManager each
 * hand out a single shared instance through getInstance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BN_Utils;

namespace BEA01.Views
{
    public partial class SingleItemDiscView
    {
        /// <summary>
        /// 折让金额、折扣率、实收金额的最大位数
        /// </summary>
        private const int ZKJE_LEN = 8;
        private const int ZKL_LEN = 3;
        private const int SSJE_LEN = 8;
    }

    /// <summary>
    /// 单项折让的内容 (金额以万分之一元计)
    /// </summary>
    public class BE200101_Response
    {
        public string _CUSTOMER_DISCOUNT_AMTc { get; set; }
        public string _CUSTOMER_DISCOUNT_RATEc { get; set; }
        public int _CUSTOMER_SALEON_TOTAL_AMTc { get; set; }
        public string _EXT1c { get; set; }
        public string _POS_IDc { get; set; }
        /// <summary>
        /// The list starts with one empty note, so index 0 exists without setup.
        /// </summary>
        public List<BE200101_Note> TLR_VISITOR_RETURN_NOTEc { get; set; } = new List<BE200101_Note> { new BE200101_Note() };
    }

    public class BE200101_Note
    {
        /// <summary>
        /// 1 折让, 0 取消折让
        /// </summary>
        public string _DISCOUNT_FLAGc { get; set; }
    }

    /// <summary>
    /// 单项折让的送出 (记入日志)
    /// </summary>
    public class BE200101
    {
        private readonly BE200101_Response res;

        public BE200101(BE200101_Response res, bool isDisc, bool isAll, int type)
        {
            this.res = res;
        }

        public void Send_BE200101_Request(string posId)
        {
            // This call only writes posId and the stored response as JSON to the log.
            LogHelper.Info("单项折让 " + posId + " " + Newtonsoft.Json.JsonConvert.SerializeObject(this.res));
        }
    }

    /// <summary>
    /// 提示文字 (键即为文字, 含 {0} 时代入)
    /// </summary>
    public class ShareViewModel
    {
        private static readonly ShareViewModel instance = new ShareViewModel();

        public static ShareViewModel getInstance()
        {
            // Returns the one static instance, created on first use of the class.
            return instance;
        }

        public ResourceDictionaryText dicResource { get; } = new ResourceDictionaryText();

        /// <summary>
        /// 登录的操作员
        /// </summary>
        public AuthLoginModel AuthLoginModel => new AuthLoginModel { req = new AuthLoginReq { OPERATOR_ID = BN_Base.Comm.Common.userInfo?.staffId } };
    }

    public class AuthLoginModel
    {
        public AuthLoginReq req { get; set; }
    }

    public class AuthLoginReq
    {
        public string OPERATOR_ID { get; set; }
    }

    public class ResourceDictionaryText
    {
        /// <summary>
        /// A key without {0} gets " {0}" appended, so "金额" becomes "金额 {0}", ready for
        /// string.Format. A key that has {0} is returned unchanged, and a null key throws.
        /// </summary>
        public string this[string key] => key.Contains("{0}") ? key : key + " {0}";
    }

    /// <summary>
    /// 提示框 (MessageBoxDlg)
    /// </summary>
    public static class TP_Msg_Window
    {
        public static Window MessageSpecialize(string msg, int type, double opacity, bool isAutoClose)
        {
            // Each call builds a new dialog and does not show it, so the caller must show it.
            return new MessageBoxDlg.MessageBoxDlg(msg) { Title = "提示" };
        }
    }

    /// <summary>
    /// 窗口关闭后的回调 (未设时无)
    /// </summary>
    public class ConfigManager
    {
        private static readonly ConfigManager instance = new ConfigManager();

        public static ConfigManager getInstance()
        {
            return instance;
        }

        public Action Callback { get; set; }

        public Action getCallback()
        {
            // With no Callback set, a do-nothing action is returned, so the result can be invoked
            // without a null check.
            return this.Callback ?? (() => { });
        }
    }
}
