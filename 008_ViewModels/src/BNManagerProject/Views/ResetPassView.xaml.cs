/*
 * Builds the window and sets a ResetPassViewModel, given this window, as its DataContext.
 */
using System.Windows;
using BNManagerProject.ViewModel;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 修改登录员的密码
    /// </summary>
    public partial class ResetPassView : Window
    {
        public ResetPassView()
        {
            InitializeComponent();
            this.DataContext = new ResetPassViewModel(this);
        }
    }
}
