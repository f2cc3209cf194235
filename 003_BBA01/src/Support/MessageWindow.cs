/*
 * Shows a confirmation through the shared message box dialog and raises MessageBoxResultAction
 * when the user accepts; also declares an items control whose rows come from its item source.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BBA01
{
    /// <summary>
    /// 确认框: 确定时触发 MessageBoxResultAction
    /// </summary>
    public class MessageWindow
    {
        public event EventHandler MessageBoxResultAction;

        public MessageBoxResult ShowMessageBox(string title, string msg, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            MessageBoxResult result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title, button);
            // OK and Yes both count as acceptance, so the event fires for OK-only and Yes/No boxes
            // alike; No, Cancel or closing the box skip it.
            if (result == MessageBoxResult.OK || result == MessageBoxResult.Yes)
                MessageBoxResultAction?.Invoke(this, EventArgs.Empty);
            return result;
        }
    }
}

namespace BBA01.Views
{
    /// <summary>
    /// 列表 (行由 ItemsSource 给出; Children 为空集合)
    /// </summary>
    public class ConsItemsControl : ItemsControl
    {
        public System.Collections.Generic.List<UIElement> Children { get; } = new System.Collections.Generic.List<UIElement>();
    }
}
