/*
 * Sales record window whose view model receives the window itself; the reprint button prints the
 * selected record again.
 */
using System.Windows;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 售卡/退款记录: 右键退款、退卡, 重打小票
    /// </summary>
    public partial class MemberSaleListView : Window
    {
        public MemberSaleListView()
        {
            InitializeComponent();
            this.DataContext = new MemberSaleListViewModel(this);
        }

        /// <summary>
        /// 查询条件所在的控件
        /// </summary>
        public MemberSaleListView userControl => this;

        private void btn_reprint_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no row is selected or the row is not a MemberSaleListDetail.
            if (dgSale.SelectedItem is MemberSaleListDetail detail)
            {
                detail.FuncPrintput();
            }
        }
    }
}
