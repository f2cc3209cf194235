/*
 * Usage record list; double-clicking a row opens its detail as a modal child window.
 */
using System.Windows;
using System.Windows.Input;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 会员卡使用记录: 双击一条记录看详情
    /// </summary>
    public partial class MemberUseView : Window
    {
        public MemberUseView()
        {
            InitializeComponent();
            this.DataContext = new MemberUseViewModel(this);
        }

        private void lvUsers_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The double-click is ignored unless a UserViewModel row is selected.
            if (lvUsers.SelectedItem is UserViewModel user)
            {
                new MemberUseDetailView(user.model.orderId) { Owner = this }.ShowDialog();
            }
        }
    }
}
