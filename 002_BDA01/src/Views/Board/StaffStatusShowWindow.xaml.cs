/*
 * A window listing the staff who have one status, fetched from the board view model by the status
 * code. Double-clicking a listed staff member opens that member's operation on the board and then
 * fetches the list again, so the window shows the board's state after the operation.
 */
using System.Windows;
using System.Windows.Input;
using BDA01.ViewModels.ShowMode2;

namespace BDA01.Views
{
    /// <summary>
    /// 一种状态的钟工 (状态按钮)
    /// </summary>
    public partial class StaffStatusShowWindow : Window
    {
        private readonly JSStaffStatusViewModel type;

        /// <summary>
        /// 所在的看板
        /// </summary>
        public ShowMode2ViewModel showMode2ViewModel { get; set; }

        public StaffStatusShowWindow(JSStaffStatusViewModel type)
        {
            InitializeComponent();
            this.type = type;
            this.Title = type.StaffStatusName;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // showMode2ViewModel must be assigned before the window loads; if it is still null,
            // the list gets no items.
            staffList.ItemsSource = showMode2ViewModel?.StaffOfStatus(type.model.code);
        }

        private void staffList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (staffList.SelectedItem is JSStaffViewModel staff)
            {
                showMode2ViewModel.OpenStaffOperator(staff);
                // Runs the load handler again to refetch the list for the same status code.
                Window_Loaded(sender, e);
            }
        }
    }
}
