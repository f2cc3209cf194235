/*
 * Sets a MainViewModel as its data context and, once loaded, shows UpdatingView as a modal dialog.
 * It then ends the application, using the dialog's result as the exit code.
 */
using BnAutoUpdater.ViewModels;
using System.Windows;

namespace BnAutoUpdater.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = new MainViewModel(this);
            this.Loaded += MainWindow_Loaded;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //安装更新包, 结果作为进程退出码(0:成功 1:失败)
            bool? result = new UpdatingView().ShowDialog();
            // A null or false dialog result, as when the dialog closes without setting it, both
            // map to exit code 1.
            Application.Current.Shutdown(result == true ? 0 : 1);
        }
    }
}
