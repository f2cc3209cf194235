/*
 * Static UI helpers built on WPF and MaterialDesign. The busy overlay lives in the main window's
 * DialogHost named RootDialog, and ShowLoading and CloseLoading are meant to bracket a piece of
 * work. Only one overlay appears at a time, because ShowLoading returns early while that host
 * already shows anything. Alerts and choice boxes are MessageBoxDlg windows owned by the active
 * window, and their callbacks run after the dialog closes. ShowInputKeyBoard builds a small modal
 * input window and uses a password box when keyType equals the PASSWORD prompt text from PubFun.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace BN_Utils.Helpers
{
    /// <summary>
    /// 提示框, 忙碌遮罩, 输入键盘
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// 主窗口的 DialogHost
        /// </summary>
        public const string RootDialog = "RootDialog";

        /// <summary>
        /// 在主窗口的 DialogHost 中显示忙碌遮罩 (没有主窗口时不显示)
        /// </summary>
        public static void ShowLoading()
        {
            // Any dialog already open in RootDialog, even one that is not the overlay, stops a
            // second dialog from being shown.
            if (DialogHost.IsDialogOpen(RootDialog))
            {
                return;
            }
            // DialogHost.Show throws InvalidOperationException when no loaded DialogHost has this
            // identifier. The catch turns that case into a silent no-op.
            try
            {
                DialogHost.Show(new ProgressBar { IsIndeterminate = true, Width = 200, Height = 8, Margin = new Thickness(24) }, RootDialog);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// 汇总对账按钮的文字
        /// </summary>
        public static string GetUpAccountString()
        {
            return "汇总对账";
        }

        public static void CloseLoading()
        {
            // Closes whatever RootDialog currently shows, which may be a dialog other than the
            // busy overlay.
            if (DialogHost.IsDialogOpen(RootDialog))
            {
                DialogHost.Close(RootDialog);
            }
        }

        /// <summary>
        /// 提示框
        /// </summary>
        public static void ShowMessageDialog(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", System.Windows.MessageBoxButton.OK);
        }

        public static void ShowErrorAlert(string msg, string btnText, Action action, bool isModal)
        {
            Alert("错误", msg, btnText, action, isModal);
        }

        public static void ShowWarningAlert(string msg, string btnText, Action action, bool isModal)
        {
            Alert("警告", msg, btnText, action, isModal);
        }

        /// <summary>
        /// 两个按钮的选择框
        /// </summary>
        public static void ShowChooseAlert(string msg, string okText, Action okAction, string cancelText, Action cancelAction)
        {
            // The cancel button is made visible so that both choices appear.
            var dlg = new MessageBoxDlg.MessageBoxDlg(msg) { Title = "提示", MessageOkBtnStr = okText, MessageCancelBtnStr = cancelText, MessageCancelBtnIsVisible = true };
            dlg.Owner = MessageBoxDlg.MessageBoxDlg.ActiveWindow();
            // Blocks until the box closes. Any result other than OK, including closing the window,
            // runs cancelAction, and a null action is skipped.
            dlg.ShowDialog();
            (dlg.Result == MessageBoxResult.OK ? okAction : cancelAction)?.Invoke();
        }

        /// <summary>
        /// 输入框: Key = 是否确定, Value = 输入的内容
        /// </summary>
        public static KeyValuePair<bool, string> ShowInputKeyBoard(string text, string keyType, int maxLength, bool isNumber)
        {
            var window = new Window { Title = keyType, Width = 360, SizeToContent = SizeToContent.Height, WindowStartupLocation = WindowStartupLocation.CenterOwner, ResizeMode = ResizeMode.NoResize, Owner = MessageBoxDlg.MessageBoxDlg.ActiveWindow() };
            var panel = new StackPanel { Margin = new Thickness(16) };
            var password = new PasswordBox { MaxLength = maxLength, Password = text ?? string.Empty };
            var textBox = new TextBox { MaxLength = maxLength, Text = text ?? string.Empty };
            // Password mode is detected by comparing the title with the PASSWORD prompt, so
            // callers must pass the exact text from PubFun.VkCodeToString.
            bool isPassword = keyType == Common.PubFun.VkCodeToString(Coms.ConstValue.KeyBoard_KeyCode.PASSWORD);
            panel.Children.Add(isPassword ? (UIElement)password : textBox);
            var ok = new Button { Content = "确定", IsDefault = true, Margin = new Thickness(0, 12, 0, 0) };
            // Setting DialogResult closes the modal window with true. Closing it any other way
            // makes ShowDialog return false.
            ok.Click += (s, e) => window.DialogResult = true;
            panel.Children.Add(ok);
            window.Content = panel;
            bool confirmed = window.ShowDialog() == true;
            string value = isPassword ? password.Password : textBox.Text;
            // With isNumber set, text that is not a whole number fitting in a long, such as "12a"
            // or "1.5", becomes empty.
            if (isNumber && !long.TryParse(value, out _))
            {
                value = string.Empty;
            }
            // A cancelled window always returns (false, ""); a confirmed one returns (true,
            // value), where value may be empty.
            return new KeyValuePair<bool, string>(confirmed, confirmed ? value : string.Empty);
        }

        private static void Alert(string title, string msg, string btnText, Action action, bool isModal)
        {
            var dlg = new MessageBoxDlg.MessageBoxDlg(msg) { Title = title, MessageOkBtnStr = btnText };
            dlg.Owner = MessageBoxDlg.MessageBoxDlg.ActiveWindow();
            // Modal: the action runs after ShowDialog returns. Non-modal: Show returns at once and
            // the action runs from the Closed event.
            if (isModal)
            {
                dlg.ShowDialog();
                action?.Invoke();
            }
            else
            {
                dlg.Closed += (s, e) => action?.Invoke();
                dlg.Show();
            }
        }
    }
}
