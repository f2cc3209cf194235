using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// InfoView.xaml 的交互逻辑
    /// </summary>
    public partial class InfoView : Window
    {
        public InfoView(string info)
        {
            InitializeComponent();

            // The text is set once, here, and is shown exactly as the caller passed it.
            note.Text = info;
        }

        /// <summary>
        /// CTRL + W 键 退出窗口
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void Window_KeyUp(object d, KeyEventArgs e)
        {
            // Any combination that includes Control together with W closes the window.
            if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
            {
                if (e.Key == Key.W)
                {
                    this.Close();

                    ShowDialogBackEffect.Instance.hideGaussianBlur();
                }
            }
        }
        
        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void OnCloseWindow()
        {
            // Close comes first and the blur is hidden afterwards, the same order used by the
            // other dialogs.
            this.Close();

            ShowDialogBackEffect.Instance.hideGaussianBlur();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void btn_close_Click(object d, RoutedEventArgs e)
        {
            OnCloseWindow();
        }
    }
}
