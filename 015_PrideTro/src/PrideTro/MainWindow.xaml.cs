/*
 * Builds the main window's view model, attaches the customer dialog, runs the function menu setup,
 * then binds the view model as DataContext.
 */
using PrideTro.ViewModel;
using PrideTro.Views;
using System.Windows;

namespace PrideTro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            MainWindowViewModel vm = new MainWindowViewModel();
            vm.CustomerDialog = new CustomerDialogView();
            //取号画面与功能菜单
            new FuncMethodViewModel(vm);
            this.DataContext = vm;
        }
    }
}
