/*
 * The ticket printing settings page. It builds a TicketPrintViewModel with this view passed in and
 * sets it as the DataContext.
 */
using System.Windows.Controls;
using SystemConfigure.ViewModels.TicketPrint;

namespace SystemConfigure.Views.ShopParams {
    /// <summary>
    /// 小票打印设置
    /// </summary>
    public partial class TicketPrintView : UserControl {
        public TicketPrintView() {
            InitializeComponent();
            DataContext = new TicketPrintViewModel(this);
        }
    }
}
