/*
 * The settings shell. It shows a tree of FunctionViewModel menu entries, and selecting an entry
 * runs the view-model's GotoViewModeCommand to show that entry's page.
 */
using System.Windows;
using System.Windows.Controls;
using SystemConfigure.ViewModels;

namespace SystemConfigure.Views {
    /// <summary>
    /// 系统设置 (/bnsystem): 左侧设置菜单, 右侧所选的设置页
    /// </summary>
    public partial class SystemConfigView : UserControl {
        public SystemConfigView() {
            InitializeComponent();
            DataContext = new SystemConfigViewModel();
        }

        private void tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            var vm = (SystemConfigViewModel)DataContext;
            // Any selected item that is not a FunctionViewModel becomes null. The command's
            // CanExecute then decides whether to navigate.
            vm.SelectedViewMode = e.NewValue as FunctionViewModel;
            if (vm.GotoViewModeCommand.CanExecute(vm.SelectedViewMode))
                vm.GotoViewModeCommand.Execute(vm.SelectedViewMode);
        }
    }
}
