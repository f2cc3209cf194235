/*
 * Drives the update install behind a progress window. After a fixed wait, it unpacks the package
 * found under the update directory into a temp folder. It then copies that folder's BN_SAAS
 * subfolder over the application directory, sets a registry flag and closes with DialogResult
 * true. Any other outcome closes the window with false. The work runs on a pool thread, and each
 * change to a control goes back through the dispatcher.
 */
using BnAutoUpdater.Comm;
using static BnAutoUpdater.Comm.UpdateHelper;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace BnAutoUpdater.Views
{
    /// <summary>
    /// UpdatingView.xaml 的交互逻辑
    /// </summary>
    public partial class UpdatingView : Window
    {
        public UpdatingView()
        {
            InitializeComponent();
            if (Common.MainView != null)
            {
                // The owner is set only when a main window exists, so the dialog stays tied to
                // that window.
                this.Owner = Common.MainView;
            }
            this.Loaded += UserControl_Loaded;

            this.progress.Value = 0;
            this.label.Content = "正在准备系统环境...";
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Task.Run(() =>
            {
                try
                {
                    Thread.Sleep(3000);
                    Application.Current?.Dispatcher.Invoke(() => { this.progress.Value = 30; });
                    string temppath = Path.Combine(Common.updateDir, "temp");

                    //文件名
                    string fileName = PackagePath(Common.updateDir);
                    Application.Current?.Dispatcher.Invoke(() => { this.label.Content = "正在解压文件..."; });
                    Thread.Sleep(1000);
                    UnZipFile(fileName, temppath);
                    Application.Current?.Dispatcher.Invoke(() => { this.progress.Value = 80; });
                    // If the archive has no BN_SAAS folder, or the copy returns false, control
                    // falls through to the false result at the end.
                    if (Directory.Exists(Path.Combine(temppath, "BN_SAAS")))
                    {
                        Thread.Sleep(300);
                        Application.Current?.Dispatcher.Invoke(() => { this.label.Content = "正在安装程序..."; });
                        if (CopyDirectory(Path.Combine(temppath, "BN_SAAS"), Common.appDir))
                        {
                            Application.Current?.Dispatcher.Invoke(() => { this.progress.Value = 100; });
                            // The flag is written only after a successful copy and before the
                            // window closes.
                            SetReg("UPFLG", true);

                            Application.Current?.Dispatcher.Invoke(() => { this.DialogResult = true; this.Close(); });
                            // The return skips the closing call below, so DialogResult is set only
                            // once.
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The message box is shown from the pool thread, and the window still closes
                    // with false afterwards.
                    MessageBox.Show(ex.Message);
                }
                Application.Current?.Dispatcher.Invoke(() => { this.DialogResult = false; this.Close(); });
            });
        }
    }



}
