/*
 * Payment method window for card sales; it only loads its XAML.
 */
using System.Windows;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 售卡的支付方式 (MemberSaleViewModel.oWindow)
    /// </summary>
    public partial class PayMethodSelectView : Window
    {
        public PayMethodSelectView()
        {
            InitializeComponent();
        }
    }
}
