/*
 * Code-behind for a message box: the constructor fills in the message and shows the OK button only
 * when asked, and OK closes the window.
 */
using System.Windows;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 消息框; showOk 为 false 时无确定按钮
    /// </summary>
    public partial class MsgBoxView : Window
    {
        public MsgBoxView(string msg, bool showOk)
        {
            InitializeComponent();
            this.message.Text = msg;
            // Collapsed removes the button from the layout instead of leaving an empty gap.
            this.okButton.Visibility = showOk ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
