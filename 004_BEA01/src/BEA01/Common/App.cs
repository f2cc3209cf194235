/*
 * Application-level members for the checkout screens: a shared dialog manager, a font for overlay
 * text, and helpers that run code on the UI thread. DialogManager shows a message box through
 * App.Invoke and maps the platform result onto MessageBoxRes according to the requested button
 * type.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BEA01
{
    /// <summary>
    /// 程序 (Application.Current) 及结账各界面用到的程序级成员
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// 提示框
        /// </summary>
        public static DialogManager dialogManager { get; } = new DialogManager();

        /// <summary>
        /// 遮罩提示的字体
        /// </summary>
        public static FontFamily PreviewFontFamily => Current?.MainWindow?.FontFamily ?? new FontFamily("Microsoft YaHei");

        /// <summary>
        /// 在界面线程执行
        /// </summary>
        public static void Invoke(Action action)
        {
            // With no application object, the action runs on the calling thread.
            if (Current == null)
            {
                action();
            }
            else
            {
                // Dispatcher.Invoke blocks until the action finishes, so its effects are visible
                // when Invoke returns.
                Current.Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// 只有确定按钮的提示框
        /// </summary>
        public static void ShowOnlyOkMessageBox(string msg)
        {
            Invoke(() => MessageBoxDlg.MessageBoxDlg.Show(msg));
        }
    }

    /// <summary>
    /// 提示框 (MessageBoxDlg): 按钮与结果
    /// </summary>
    public class DialogManager
    {
        public MessageBoxRes ShowDialog(string msg, MessageBoxButtonType buttons)
        {
            // Invoke runs synchronously, so the lambda has set result before the switch reads it;
            // None remains only if no button was chosen.
            MessageBoxResult result = MessageBoxResult.None;
            // The No type shows an OK-only box, the same as OK.
            App.Invoke(() => result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示",
                buttons == MessageBoxButtonType.YesNo ? MessageBoxButton.YesNo : buttons == MessageBoxButtonType.OKCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK));
            switch (result)
            {
                case MessageBoxResult.OK:
                    // With the No type, the single OK button still reports No.
                    return buttons == MessageBoxButtonType.No ? MessageBoxRes.No : MessageBoxRes.OK;
                case MessageBoxResult.Yes:
                    return MessageBoxRes.Yes;
                case MessageBoxResult.No:
                    return MessageBoxRes.No;
                default:
                    // Closing the box without a button gives Cancel, or No for the No type.
                    return buttons == MessageBoxButtonType.No ? MessageBoxRes.No : MessageBoxRes.Cancel;
            }
        }
    }

    /// <summary>
    /// 提示框的按钮 (No: 只有一个按钮, 结果为 No)
    /// </summary>
    public enum MessageBoxButtonType
    {
        OK,
        OKCancel,
        YesNo,
        No
    }

    public enum MessageBoxRes
    {
        OK,
        Cancel,
        Yes,
        No
    }
}
