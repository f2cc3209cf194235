/*
 * Opens the parking-ticket print window for an order, with its view model built over this window.
 * A small window lets the user enter how many copies to print. On OK, the copy window finds the
 * first open ParkingTicketView whose DataContext is a ParkingTicketViewModel and writes the parsed
 * number into its PrintNum.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BEA01.ViewModels.ParkingTicket;

namespace BEA01.Views
{
    /// <summary>
    /// 打印订单的停车票
    /// </summary>
    public partial class ParkingTicketView : Window
    {
        public ParkingTicketView(string orderId, string orderNo)
        {
            InitializeComponent();
            this.DataContext = new ParkingTicketViewModel(this, orderId, orderNo);
        }

        /// <summary>
        /// 提示 (seconds 后自动关闭)
        /// </summary>
        public void ShowAlertWindow(string msg, Utils.MessageBoxOperation operation, object owner, int seconds)
        {
            MessageBoxDlg.MessageBoxDlg.Show(msg);
        }
    }

    /// <summary>
    /// 输入打印份数
    /// </summary>
    public class PnadelSettingView : Window
    {
        public PnadelSettingView(string value)
        {
            this.Title = "打印份数";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var box = new TextBox { Text = value, MinWidth = 120, Margin = new Thickness(16) };
            var ok = new Button { Content = "确定", IsDefault = true, Margin = new Thickness(16, 0, 16, 16) };
            ok.Click += (s, e) =>
            {
                int num;
                // Windows are searched in Application.Current.Windows order, so with several
                // ticket windows open only the first one found is updated.
                var ticket = Application.Current.Windows.OfType<ParkingTicketView>().Select(w => w.DataContext as ParkingTicketViewModel).FirstOrDefault(vm => vm != null);
                // Text that is not an integer, or the absence of an open ticket window, leaves
                // PrintNum unchanged, yet the dialog still closes with true.
                if (int.TryParse(box.Text, out num) && ticket != null)
                {
                    ticket.PrintNum = num;
                }
                this.DialogResult = true;
            };
            var panel = new StackPanel();
            panel.Children.Add(box);
            panel.Children.Add(ok);
            this.Content = panel;
        }
    }
}
