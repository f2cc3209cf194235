using BnAutoUpdater.Comm;
using FenreNo.SharpZipLib.Zip;
using Microsoft.Win32;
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
                    string fileName = Path.Combine(temppath, "BN_SAAS.zip");
                    Application.Current?.Dispatcher.Invoke(() => { this.label.Content = "正在解压文件..."; });
                    Thread.Sleep(1000);
                    UnZipFile(fileName, temppath);
                    Application.Current?.Dispatcher.Invoke(() => { this.progress.Value = 80; });
                    if (Directory.Exists(Path.Combine(temppath, "BN_SAAS")))
                    {
                        Thread.Sleep(300);
                        Application.Current?.Dispatcher.Invoke(() => { this.label.Content = "正在安装程序..."; });
                        if (this.CopyDirectory(Path.Combine(temppath, "BN_SAAS"), Common.appDir))
                        {
                            Application.Current?.Dispatcher.Invoke(() => { this.progress.Value = 100; });
                            SetReg("UPFLG", true);

                            Application.Current?.Dispatcher.Invoke(() => { this.DialogResult = true; this.Close(); });
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                Application.Current?.Dispatcher.Invoke(() => { this.DialogResult = false; this.Close(); });
            });
        }
        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="zipFilePath">被解压文件路径</param>
        /// <param name="targetDir">解压到的目录</param>
        private void UnZipFile(string zipFilePath, string targetDir)
        {
            try
            {
                FastZipEvents events = new FastZipEvents();
                FastZip zip = new FastZip(events);
                zip.ExtractZip(zipFilePath, targetDir, "");
                if (File.Exists(zipFilePath))
                {
                    File.Delete(zipFilePath);//解压完后删除
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("文件加压失败{0}", ex.Message));
            }
        }

        public bool CopyDirectory(string sourceDirName, string destDirName)
        {
            try
            {
                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                    File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
                }
                if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
                    destDirName = destDirName + Path.DirectorySeparatorChar;
                string[] files = Directory.GetFiles(sourceDirName);
                foreach (string file in files)
                {
                    if (!Path.GetFileName(file).ToUpper().Equals("SDTAPI.DLL"))
                    {
                        File.Copy(file, destDirName + Path.GetFileName(file), true);
                        File.SetAttributes(destDirName + Path.GetFileName(file), FileAttributes.Normal);
                    }
                }
                string[] dirs = Directory.GetDirectories(sourceDirName);
                foreach (string dir in dirs)
                {
                    CopyDirectory(dir, destDirName + Path.GetFileName(dir));
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return false;

        }

        /// <summary>
        /// 注册表-删除键值
        /// </summary>
        /// <param name="subKey"></param>
        /// <param name="Key"></param>
        public static void RegistryDel(string subKey, string Key)
        {
            RegistryKey rsg = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (rsg != null && rsg.GetValue(Key) != null)
            {
                rsg.DeleteValue(Key);
            }
            rsg?.Close();
        }

        /// <summary>
        /// 注册表-设置键值
        /// </summary>
        /// <param name="subKey"></param>
        /// <param name="Key"></param>
        /// <param name="Val"></param>
        public static void RegistrySet(string subKey, string Key, string Val)
        {
            RegistryKey rsg = Registry.CurrentUser.CreateSubKey(subKey);

            rsg.SetValue(Key, Val);

            rsg.Close();

        }

        /// <summary>
        /// 注册表设置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="subKey"></param>
        private void SetReg(string key, dynamic value, string subKey = "BN_SAAS")
        {
            string val = value.ToString();
            if (val.Equals("False"))
            {
                val = "0";
            }
            if (val.Equals("True"))
            {
                val = "1";
            }
            RegistrySet(subKey, key, val);

        }

    }



}
