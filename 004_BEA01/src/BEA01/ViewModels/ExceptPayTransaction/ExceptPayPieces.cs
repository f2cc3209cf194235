/*
 * Defines the request and response shapes for querying and handling abnormal online payments, the
 * busy-overlay and message helpers the screen calls, and the codes and labels of the online
 * payment context menu. ViewController runs each call synchronously on the WPF dispatcher and does
 * nothing when no Application exists, so it can be called from worker threads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BEA01.Models.ExceptPayTransaction;
using BN_Utils.Helpers;

namespace BEA01.ViewModels.ExceptPayTransaction
{
    /// <summary>
    /// 线上支付异常的查询与处理: 查询时只填条件, 处理时填操作 (transactionOperation) 与该记录的 id
    /// </summary>
    public class ExcpetPayTransactionReqDto
    {
        public string id { get; set; }
        public string PayStatusType { get; set; }
        public string Amount { get; set; }
        public string PayType { get; set; }
        public string transactionOperation { get; set; }
        public string ZaikanNo { get; set; }
        public string UserNo { get; set; }
        public string WinID { get; set; }
    }

    /// <summary>
    /// 结果: StatuCode "0" 成功; 支付方式、状态、操作的下拉项, 线上支付记录
    /// </summary>
    public class ExcpetPayTransactionResDto
    {
        public string StatuCode { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// All four lists start empty rather than null.
        /// </summary>
        public List<PayTypeModel> PayTypeList { get; set; } = new List<PayTypeModel>();
        public List<PayStatusModel> PayStatusList { get; set; } = new List<PayStatusModel>();
        public List<OpTypeModel> OpTypeList { get; set; } = new List<OpTypeModel>();
        public List<OnlinePayModel> OnlinePaymentList { get; set; } = new List<OnlinePayModel>();
    }

    /// <summary>
    /// 忙碌遮罩与提示
    /// </summary>
    public static class ViewController
    {
        public static void ShowProgress()
        {
            Application.Current?.Dispatcher.Invoke(UIHelper.ShowLoading);
        }

        public static void CloseProgress()
        {
            Application.Current?.Dispatcher.Invoke(UIHelper.CloseLoading);
        }

        public static void ShowMessageDialog(string msg, Visibility visibility, Action<object> closed)
        {
            // Closes the overlay first, then shows the message box and passes its return value to
            // closed, all on the UI thread.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                UIHelper.CloseLoading();
                closed?.Invoke(MessageBoxDlg.MessageBoxDlg.Show(msg));
            });
        }

        public static void Close(object result)
        {
            // Only hides the busy overlay.
            CloseProgress();
        }
    }
}

namespace BEA01.Resources
{
    /// <summary>
    /// 线上支付右键菜单: 代码与名称
    /// </summary>
    public static class ExceptPayTransactionResource
    {
        /// <summary>
        /// Each key pairs with the value of the same number: refresh and refund each have a code
        /// and a display name.
        /// </summary>
        public const string loginPopKey1 = "refund";
        public const string loginPopValue1 = "退款";
        public const string loginPopKey2 = "refresh";
        public const string loginPopValue2 = "刷新";
    }
}
