/*
 * Desk-number entry window. DeskNo reads and writes the deskNo text box directly, Enter asks
 * DeskNoViewModel to validate, and ShowErrMsg posts any message to the snackbar.
 */
using BCA01.ViewModels;
using BN_Base;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace BCA01.Views
{
    /// <summary>
    /// DeskNoView.xaml 的交互逻辑
    /// </summary>
    public partial class DeskNoView : Window
    {
        /// <summary>
        /// There is no backing field: the value is whatever the text box currently shows, so it can
        /// only be read once InitializeComponent has created deskNo.
        /// </summary>
        public string DeskNo { get { return this.deskNo.Text; } set { this.deskNo.Text = value; } }

        public DeskNoView()
        {
            this.InitializeComponent();
            this.DataContext = new DeskNoViewModel(this);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var controller = this.DataContext as DeskNoViewModel;
                // The callback posts the "desk number cannot be empty" snackbar message. When it
                // is invoked is decided inside OnValidDeskNo.
                controller.OnValidDeskNo(callback: () =>
                {
                    this.deskNoSnackeBar.MessageQueue.Enqueue("桌号不能为空！", "好的", () => { });
                });
            }
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e) => this.OnCloseWindow();

        public void OnCloseWindow() => this.Close();

        public void ShowErrMsg(string msg) => this.deskNoSnackeBar.MessageQueue.Enqueue(msg, "好的", () => { });
    }
}
