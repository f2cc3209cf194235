/*
 * Supports pay dialogs with a trigger holder used on cancel and one shared tracker for the popup
 * keyboard panel. CancelRelay returns one trigger carrying one ConditionStoryboardAction marked
 * delHandled. PopupPanel.Current holds the open popup; OnMouseClick closes it when a click lands
 * outside it, and CPublic.delMouseMonitor closes and forgets it when a pay window closes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// 支付窗口退出前的处理: 含 ConditionStoryboardAction 的触发器, 取消时解除并交回 (ReTourn)
    /// </summary>
    public class PayDialogTrigger
    {
        public List<object> Actions { get; } = new List<object>();
        public List<object> Conditions { get; } = new List<object>();

        public void Detach()
        {
        }

        /// <summary>
        /// 取消时解除占用的触发器
        /// </summary>
        public static List<PayDialogTrigger> CancelRelay()
        {
            var trigger = new PayDialogTrigger();
            trigger.Actions.Add(new ConditionStoryboardAction { RelayType = RelayType.delHandled });
            return new List<PayDialogTrigger> { trigger };
        }
    }

    public class ConditionStoryboardAction
    {
        public RelayType RelayType { get; set; }
    }

    public enum RelayType
    {
        /// <summary>
        /// 取消时解除
        /// </summary>
        delHandled
    }

    /// <summary>
    /// 输入键盘的弹出面板: 点在面板外时关闭
    /// </summary>
    public class PopupPanel
    {
        /// <summary>
        /// Created once when the type initializes, and GetInstance always returns this same object.
        /// </summary>
        private static readonly PopupPanel instance = new PopupPanel();

        public static PopupPanel GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 当前打开的弹出面板
        /// </summary>
        public Popup Current { get; set; }

        public void OnMouseClick(MouseButtonEventArgs e)
        {
            // IsMouseOver decides whether a click is inside or outside, so clicks on the popup
            // leave it open; Current stays set after the popup closes.
            if (this.Current != null && this.Current.IsOpen && !this.Current.IsMouseOver)
            {
                this.Current.IsOpen = false;
            }
        }
    }

    /// <summary>
    /// 支付窗口关闭时: 关闭弹出面板
    /// </summary>
    public static class CPublic
    {
        public static void delMouseMonitor()
        {
            if (PopupPanel.GetInstance().Current != null)
            {
                PopupPanel.GetInstance().Current.IsOpen = false;
                PopupPanel.GetInstance().Current = null;
            }
        }
    }
}
