using System.Windows;
using T_BuffetCtrl.Services;

namespace T_BuffetCtrl.Views
{
    /// <summary>
    /// 自助餐后台: 就餐卡及用餐统计; 打开期间为已登录状态
    /// </summary>
    public partial class AdminLoginView : Window
    {
        public AdminLoginView()
        {
            InitializeComponent();
            this.gridCards.ItemsSource = MealCardController.FindCardAll();
            this.gridStatis.ItemsSource = MealCardController.FindCardStatis();
            // CurrentStaff points at this window only between Loaded and Closed, which is the
            // logged-in period.
            this.Loaded += delegate { StaffCardInfo.CurrentStaff = this; };
            this.Closed += delegate { StaffCardInfo.CurrentStaff = null; };
        }
    }
}
