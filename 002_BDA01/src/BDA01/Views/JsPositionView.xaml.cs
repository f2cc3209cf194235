/*
 * Shows a modal window whose view model is built with a reference to the window. On opening it
 * writes a log entry and publishes a "JsPositionView" message with no payload through the shared
 * message service. The Save, close, Enter and Escape paths each end the dialog by setting
 * DialogResult and then closing. Two mouse-wheel handlers turn wheel motion into one-line scrolls
 * of two separate scroll viewers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BDA01.ViewModels.JsPosition;
using BN_Utils.Services;

namespace BDA01.Views
{
    /// <summary>
    /// JsPositionView.xaml 的交互逻辑
    /// </summary>
    public partial class JsPositionView : Window
    {
        public JsPositionView()
        {
            InitializeComponent();
            // The view model is handed this window so that it can act on the window itself.
            this.DataContext = new JsPositionViewModel(this);
            BN_Utils.LogHelper.WriteLog($"打开交收位置");
            // The payload is null; only the message key tells subscribers that this window has
            // opened.
            MessageTransferService.Instance.Publish("JsPositionView", null);
        }

        /// <summary>
        /// 窗口退出
        /// </summary>
        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 保存修改后的信息
        /// </summary>
        private void btn_Save_Click(object sender, RoutedEventArgs e)
        {
            BN_Utils.LogHelper.WriteLog($"修改交收位置");
            this.DialogResult = true;
            this.Close();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter flips the current result: true becomes false, while null or false becomes
                // true. On a freshly opened window DialogResult is null, so Enter confirms.
                if (DialogResult != null && (bool)DialogResult)
                    DialogResult = false;
                else
                    DialogResult = true;
                Close();
            }
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
                Close();
            }
        }

        private void StartTime_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void StartTime_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A positive Delta means the wheel rolled up, so the viewer scrolls one line up. Zero
            // or a negative Delta scrolls one line down.
            if (e.Delta > 0)
            {
                scrollViewer1.LineUp();
            }
            else
            {
                //Down
                scrollViewer1.LineDown();
            }
        }

        private void EndTime_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                //Up
                scrollViewer2.LineUp();
            }else
            {
                //Down
                scrollViewer2.LineDown();
            }
        }
    }
}
