/*
 * Card sale window: binds a MemberSaleViewModel and disposes MemberCardOriginExcute when the
 * window closes.
 */
using System.Windows;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 会员售卡
    /// </summary>
    public partial class MemberSaleView : Window
    {
        public MemberSaleView()
        {
            InitializeComponent();
            this.DataContext = new MemberSaleViewModel(this);
            this.Closed += (s, e) => BN_Utils.Utils.MemberCard.MemberCardOriginExcute.Dispose();
        }
    }
}
