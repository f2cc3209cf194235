/*
 * Provides the transfer screen's UI support: text lookup, a shared control factory, deposit record
 * models, window openers and a visual-tree search. ReqProc dispatches a method name to a message
 * box or to a name-to-view table. GetControl only records a name, which is used when a method is
 * not supported. The factory is one static instance, so views stored under a name can be read back
 * by any caller until the entry is cleared.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BEA01.Views;

namespace BN_Controls
{
    /// <summary>
    /// 转账界面的文字
    /// </summary>
    public static class LocalizationHelper
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "TransferCenter", "转账" }, { "InputToolTip", "请输入转入的手牌" }, { "InputRoomId", "请输入房间" },
            { "PleaseEnterHandCard", "请输入手牌" }, { "PleaseEnterRoomId", "请输入房间" }, { "HandCardNotFull", "手牌号不完整" },
            { "RoomIdNotFull", "房间号不完整" }, { "Yiweih", "少一位" }, { "Liuweih", "位数不对" }, { "Inputcorrectinformation", ", 请输入正确的信息" },
            { "HandCardNotCanUse", "手牌不可用" }, { "ItemCardNotCanUse", "项目卡不可用" },
            { "HandCardHasBeenOccupied", "手牌已被占用" }, { "ItemCardHasBeenOccupied", "项目卡已被占用" },
            { "OneCardOccupation", "请输入要占用的手牌" }, { "CardOccupySuccess", "占用成功" }, { "HouseIdSucessed", "房间已选定" },
            { "SureToConvert", "确定将 " }, { "HouseIntegralTo", " 转到 " }, { "HouseIntegral", " 消费 " }, { "WalletScore", " 储值 " },
            { "HandCard", "手牌" }, { "ItemCard", "项目卡" }, { "InRoomNumber", " 房间 " }, { "PlayerCenter", " [客人 " },
            { "CenterQuestion", " ?" }, { "TransferIsOk", "转账成功" }, { "OriginalRoom", "原手牌 " }, { "OpenBill", " 的账单" },
            { "TransferDestinationBill", "转入目标账单" }, { "DestinationRoom", "目标手牌 " }
        };

        public static string GetString(string key)
        {
            // An unknown key is returned as it stands, so missing text shows the key instead of
            // failing.
            return texts.TryGetValue(key, out string text) ? text : key;
        }
    }
}

namespace BEA01.ViewModels.Transfer
{
    /// <summary>
    /// 转账界面用到的操作员与控件: "MessageBoxDlg" 显示提示 (ShowMessageBox), "BEA01" 记下打开中的界面 (Get/Set/ClearViewProperty)
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// One factory is shared by all callers, and so is its view table.
        /// </summary>
        public static ControlFactory ctrlFactory { get; } = new ControlFactory();

        public static OperatorInfo Operator => new OperatorInfo { UserId = BN_Base.Comm.Common.userInfo?.staffId, UserType = BN_Base.Comm.Common.userInfo?.workerTypes };
    }

    public class OperatorInfo
    {
        public string UserId { get; set; }
        public string UserType { get; set; }
    }

    public class ControlFactory
    {
        private readonly Dictionary<string, object> views = new Dictionary<string, object>();

        /// <summary>
        /// Returns the same shared instance. The recorded name is overwritten by each call.
        /// </summary>
        public ControlFactory GetControl(string name)
        {
            this.name = name;
            return this;
        }

        private string name;

        public object ReqProc(string method, Dictionary<string, object> param)
        {
            // A missing or non-string viewName becomes null.
            string viewName = param.TryGetValue("viewName", out object v) ? v as string : null;
            switch (method)
            {
                case "ShowMessageBox":
                    return ShowMessageBox(param);
                case "SetViewProperty":
                    // Needs both viewName and "owner" in the parameters. A null viewName makes the
                    // dictionary throw, and a missing "owner" throws KeyNotFoundException. The
                    // call replaces any view already stored under that name.
                    this.views[viewName] = param["owner"];
                    return null;
                case "ClearViewProperty":
                    // Removing a name that is not stored does nothing.
                    this.views.Remove(viewName);
                    return null;
                case "GetViewProperty":
                    return viewName != null && this.views.TryGetValue(viewName, out object view) ? view : null;
            }
            // Any other method name throws, for example "Dialog.Foo" after GetControl("Dialog").
            throw new NotSupportedException(this.name + "." + method);
        }

        /// <summary>
        /// 提示 (IsOnlyYes 为 "true" 时只有确定), 选是时执行 OnYes; 返回是否选是
        /// </summary>
        private static object ShowMessageBox(Dictionary<string, object> param)
        {
            // Only the string "true" matches. A boolean true fails string.Equals and leaves Yes/No
            // buttons.
            bool onlyYes = param.TryGetValue("IsOnlyYes", out object only) && "true".Equals(only);
            // "message" and "dialogTitle" must be present. A null message becomes empty, and every
            // "{0}" placeholder is removed.
            string msg = (Convert.ToString(param["message"]) ?? string.Empty).Replace("{0}", string.Empty);
            MessageBoxResult res = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, Convert.ToString(param["dialogTitle"]), onlyYes ? MessageBoxButton.OK : MessageBoxButton.YesNo);
            // With OK-only buttons, pressing OK counts as yes.
            bool yes = res == MessageBoxResult.Yes || res == MessageBoxResult.OK;
            if (yes && param.TryGetValue("OnYes", out object onYes))
            {
                (onYes as Action)?.Invoke();
            }
            return yes;
        }
    }

    /// <summary>
    /// 手牌的储值记录
    /// </summary>
    public class HouseDepositRecords
    {
        public List<HouseDepositRecord> houseDepositList { get; set; } = new List<HouseDepositRecord>();
    }

    public class HouseDepositRecord
    {
        public string DEPOSIT_LOG_UID { get; set; }
        public string DEPOSIT_TYPE { get; set; }
        public double DEPOSIT_AMOUNT { get; set; }
        public double HOUSE_PLAY_CREDIT_BF { get; set; }
        public double HOUSE_PLAY_CREDIT_OS { get; set; }
        public double HOUSE_PLAY_CREDIT_AF { get; set; }
        public double WALLET_DEPOSIT_BF { get; set; }
        public double WALLET_DEPOSIT_OS { get; set; }
        public double WALLET_DEPOSIT_AF { get; set; }
        public double WALLET_POINT_OS { get; set; }
        public string DEP_INFO { get; set; }
    }

    /// <summary>
    /// 转账的窗口: 取消转账, 转账
    /// </summary>
    public class TransferWindows
    {
        private readonly TransferViewModel owner;

        public TransferWindows(TransferViewModel owner)
        {
            this.owner = owner;
        }

        public void OnOpenCheckOutCancel()
        {
            // Opens modally over the transfer view and blocks until it closes.
            new ReTransferView { Owner = this.owner.View }.ShowDialog();
        }

        public void OnOpenHandTransfer(bool fromKeyboard)
        {
            this.owner.View.Activate();
        }
    }

    public static class VisualTreeExtensions
    {
        /// <summary>
        /// 可视树上最近的 T 类型的上级
        /// </summary>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            // A null child gives null. The search starts at the parent, so the child itself is
            // never returned.
            DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
