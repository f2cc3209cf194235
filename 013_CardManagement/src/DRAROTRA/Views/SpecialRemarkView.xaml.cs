/*
 * Code-behind for the special-remark dialog. On load it focuses the remark box, and it binds a
 * SpecialRemarkViewModel that receives this window plus the card number and id. It offers
 * ShowMessageAsync so the view model can ask the user for confirmation. Enter or a right click
 * closes the window through OnCloseWindow.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DRAROTRA.ViewModels.SpecialRemark;

namespace DRAROTRA.Views
{
    /// <summary>
    /// SpecialRemarkView.xaml 的交互逻辑
    /// </summary>
    public partial class SpecialRemarkView : Window
    {
        bool isClose = false;
        public SpecialRemarkView(string cardNo, string cardId)
        {
            InitializeComponent();

            this.KeyDown += delegate (object e, KeyEventArgs o) {
                switch (o.Key)
                {
                    case Key.Enter:
                        this.OnCloseWindow();
                        break;
                    default:
                        break;
                }
            };

            this.MouseRightButtonDown += delegate (object e, MouseButtonEventArgs o)
            {
                if (o.ChangedButton == MouseButton.Right)
                {
                    this.OnCloseWindow();
                }
            };
            base.Loaded += delegate (object e, RoutedEventArgs o)
            {
                this.remark.Focus();
            };

            this.DataContext = new SpecialRemarkViewModel(this, cardNo, cardId);
        }

        /// <summary>
        /// 提示框 (MessageBoxDlg)
        /// </summary>
        public Task<MessageBoxResult> ShowMessageAsync(string msg, string okText, string cancelText)
        {
            // The message box runs synchronously and its result is wrapped in a completed task. A
            // null cancelText gives an OK-only box, any other value gives OK and Cancel, and
            // okText is never read.
            return Task.FromResult(MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "特殊备注", cancelText == null ? MessageBoxButton.OK : MessageBoxButton.OKCancel));
        }
        public void OnCloseWindow()
        {
            isClose = true;
            this.Close();
        }
    }
}
