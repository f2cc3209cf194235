/*
 * Code-behind for the main window. It creates the view model with a reference to itself and makes
 * it the DataContext. After loading it raises StoreName and sets up printing, and when closed it
 * stops the view model's timer. The handlers pass menu selections to the view model and open the
 * notice window and the modal password, authorization and update dialogs.
 */
using System.Windows;
using System.Windows.Controls;
using BAA00.Views;
using BN_Base.Views;
using BNManagerProject.ViewModel;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 主界面: 菜单, 选中的视图, 门店/登录员/时间/公告, 对话框 "RootDialog" "Root" "BottomDialog" "BtnsDialog"
    /// </summary>
    public partial class MainWindow : Window, BaseAdmin
    {
        /// <summary>
        /// Explicit interface member that exposes the XAML grid named baseMainGrid.
        /// </summary>
        Grid BaseAdmin.baseMainGrid => this.baseMainGrid;

        public MainWindowViewModel ViewModel { get; }

        public MainWindow()
        {
            InitializeComponent();
            this.ViewModel = new MainWindowViewModel(this);
            this.DataContext = this.ViewModel;
            this.Loaded += (s, e) =>
            {
                // 门店名称在菜单初始化时取得
                this.ViewModel.NotifyPropertyChanged("StoreName");
                this.ViewModel.InitPrint();
            };
            // Stops the timer so it does not keep firing after the window is gone.
            this.Closed += (s, e) => this.ViewModel.StopTimer();
        }

        private void ToolBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected item is forwarded; a pure deselection (no added items)
            // is ignored.
            if (e.AddedItems.Count > 0)
                this.ViewModel.OnBtnClickeds(e.AddedItems[0]);
        }

        private void Notice_Click(object sender, RoutedEventArgs e)
        {
            // Assumes DateNotice already holds a window. Any open one is closed first, so at most
            // one notice window is shown, and a new one is created on every click.
            if (this.ViewModel.DateNotice.IsVisible)
                this.ViewModel.DateNotice.Close();
            this.ViewModel.DateNotice = new DateNoticeView { DataContext = this.ViewModel, Owner = this };
            this.ViewModel.DateNotice.Show();
        }

        private void ResetPass_Click(object sender, RoutedEventArgs e)
        {
            new ResetPassView { Owner = this }.ShowDialog();
        }

        private void AuthCode_Click(object sender, RoutedEventArgs e)
        {
            new AuthCodeView { Owner = this }.ShowDialog();
        }

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            // The check result from OnCheckAppVersion goes straight to the update dialog, with
            // false as its flag.
            new UpdatingView(BNVersionHelper.OnCheckAppVersion(), false) { Owner = this }.ShowDialog();
        }
    }
}
