/*
 * Supplies the keys, settings and small helpers used when cancelling a transfer. Chosen order
 * items are gathered by toggling them in a shared static list, and their amount is kept in a
 * static value. The same pieces also include a rounding wrapper, a toast call, a Yes/No prompt and
 * a titled dialog. Both static holders live for the whole process, so they keep their contents
 * from one use to the next unless some code clears them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using BEA01.Common;
using BEA01.Models.BillOperatorModel;

namespace BEA01.ViewModels.ReTransfer
{
    /// <summary>
    /// 取消转账申请的键
    /// </summary>
    public static class Function01
    {
        public static class ReTransferApply
        {
            public const string OrderId = "orderId";
            public const string ItemList = "itemlist";
            public const string OrderType = "orderType";
            public const string ReTransferReasonContent = "reason";
        }
    }

    /// <summary>
    /// 本机设定: 订单类型 (设定 OrderType, 0 手牌 1 房间)
    /// </summary>
    public static class GloConst
    {
        public static class ClientConfig
        {
            /// <summary>
            /// Only an empty setting maps to "0". Any other value, including one that is not "0" or
            /// "1", is passed through as it stands. The setting is read twice on each access.
            /// </summary>
            public static string OrderType => ConfigParam.GetValue("OrderType") == string.Empty ? "0" : ConfigParam.GetValue("OrderType");
        }
    }

    /// <summary>
    /// JSON 文本转为对象
    /// </summary>
    public static class ExecuteUtils
    {
        public static T JsonToObj<T>(string json)
        {
            return JSONHelper.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// 要取消转账的项目
    /// </summary>
    public static class RetransferBLLEA
    {
        public static List<OrderItemModel> SettedList { get; } = new List<OrderItemModel>();

        public static OrderItemModel ChangeRegTemporaryOrderToModel(OrderItemModel model)
        {
            return model;
        }

        /// <summary>
        /// 已在列表中时移出, 否则加入
        /// </summary>
        public static Task<bool> AddOrDelReTransferSettedList(OrderItemModel model)
        {
            // Locking on the list itself keeps the remove-then-add toggle atomic when calls come
            // from several threads.
            lock (SettedList)
            {
                // Remove returns false when no equal item is present, so the call adds the item.
                // Calling twice with the same model removes it again.
                if (!SettedList.Remove(model))
                {
                    SettedList.Add(model);
                }
            }
            // Always returns an already completed true, so awaiting it never waits or fails.
            return Task.FromResult(true);
        }
    }

    /// <summary>
    /// 取消转账时已选的金额
    /// </summary>
    public static class DataCollectHelper
    {
        public static double Actual { get; set; }
    }

    public static class PrintHelper
    {
        public static double Round(double value, int digits)
        {
            return System.Math.Round(value, digits);
        }
    }

    public static class ToastHelper
    {
        public static void Toast(string msg)
        {
            SnackMessageSetting.MessageSetting(msg);
        }
    }

    public partial class CardItemDetailViewModel
    {
        public OrderItemModel model => this.orderItemModel;

        public bool IsChecked
        {
            get => this.ItemChecked;
            set => this.ItemChecked = value;
        }

        private void WhenPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            this.RaisePropertyChanged(propertyName);
        }
    }

    public partial class CardBillDetaiViewModel
    {
        public double sumReceiveDishAmount { get; set; }
        public double masterReceiveAmount { get; set; }
        public double sumReceiveAmount { get; set; }
        public string selectedOrderNo { get; set; }

        /// <summary>
        /// 选中项目的合计
        /// </summary>
        public void SumReceive()
        {
            // Copies the stored sum into SellAmount. It does not add anything up, so
            // sumReceiveAmount must be set before this call.
            this.SellAmount = this.sumReceiveAmount;
        }
    }
}

namespace BEA01.Services.UIServices
{
    /// <summary>
    /// 询问框
    /// </summary>
    public static class MessageBoxService
    {
        public static Task<MessageBoxResult> ShowMessage(string msg)
        {
            // The modal dialog runs synchronously, and its result is wrapped in a completed task.
            return Task.FromResult(MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.YesNo));
        }
    }
}

namespace BEA01.Views
{
    /// <summary>
    /// 提示框 (图标与消息)
    /// </summary>
    public class CommonDialog : MessageBoxDlg.MessageBoxDlg
    {
        public CommonDialog(DialogIcon icon, string msg) : base(msg)
        {
            // Only Error gets the error caption. Info and any other value get the prompt caption.
            this.Title = icon == DialogIcon.Error ? "错误" : "提示";
        }
    }

    public enum DialogIcon
    {
        Info,
        Error
    }
}
