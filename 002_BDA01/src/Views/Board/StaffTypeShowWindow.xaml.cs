/*
 * A window listing the staff of one job type, fetched from the board view model by the type's id.
 * Double-clicking a staff member opens that member's operation on the board and then fetches the
 * list again, so the window matches the board after the operation.
 */
using System.Windows;
using System.Windows.Input;
using BDA01.ViewModels.ShowMode2;

namespace BDA01.Views
{
    /// <summary>
    /// 一个工种的钟工 (工种按钮)
    /// </summary>
    public partial class StaffTypeShowWindow : Window
    {
        private readonly JSStaffTypeViewModel type;

        /// <summary>
        /// 所在的看板
        /// </summary>
        public ShowMode2ViewModel showMode2ViewModel { get; set; }

        public StaffTypeShowWindow(JSStaffTypeViewModel type)
        {
            InitializeComponent();
            this.type = type;
            this.Title = type.StaffTypeName;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // showMode2ViewModel must be set before loading; while it is null, the list gets no
            // items.
            staffList.ItemsSource = showMode2ViewModel?.StaffOfType(type.model.id);
        }

        private void staffList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (staffList.SelectedItem is JSStaffViewModel staff)
            {
                showMode2ViewModel.OpenStaffOperator(staff);
                // Runs the load handler again to refetch the list for the same type id.
                Window_Loaded(sender, e);
            }
        }
    }
}
