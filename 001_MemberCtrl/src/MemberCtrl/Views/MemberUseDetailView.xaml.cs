/*
 * Detail window for one usage record, handing the order id to its view model.
 */
using System.Windows;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 一条使用记录的明细
    /// </summary>
    public partial class MemberUseDetailView : Window
    {
        public MemberUseDetailView(string orderId)
        {
            InitializeComponent();
            this.DataContext = new MemberUserDetailViewModel(this, orderId);
        }
    }
}
