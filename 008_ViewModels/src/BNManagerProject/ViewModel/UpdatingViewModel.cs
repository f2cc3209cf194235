/*
 * Drives the update dialog: it shows the installed and offered versions, downloads the update
 * file, reports progress, and then either launches the external updater or closes the window. A
 * command invokes DownLoadAndUpdate, which switches the dialog to its downloading state and starts
 * DownloadUpdateFile3. The download callbacks send progress and completion back to the UI thread
 * through DispatcherHelper. Worker code writes the private fields directly, and
 * OnPropertyChanged(string.Empty) then refreshes every binding at once. The visibility flags are
 * kept as the strings "True" and "False".
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Threading.Tasks;
using System.Windows;

using BN_Base.Commands;
using BN_Base.ViewModels;
using BAA00.Models;
using BNManagerProject.Views;
using BN_Utils.Utils;

namespace BNManagerProject.ViewModel
{
    public class UpdatingViewModel : BaseViewModel
    {
        private bool _isEnableClick = true;
        private string _updateDetail = null;
        private int _progress = 0;
        private string _isVisbutton = null;
        private string _isVisbtn1 = null;
        private string _isVisDownLoading = null;
        private string _downLoadingText = null;
        private string _currentVersion = null;
        private string _updateVersion = null;
        private string _isVisClose = null;
        private DelegateCommand _onDownLoadAndUpdateCommand = null;
        private DelegateCommand _onDownLoadBackCommand = null;
        private DelegateCommand _onDownLoadAfterCommand = null;
        /// <summary>
        /// Starts as the constructor's flg argument and is set to true once a download is
        /// requested.
        /// </summary>
        private bool _isFstFlg = true;
        private UpdatingView _view = null;
        private VersionModel _verModel = null;

        /// <summary>
        /// Most setters in this class drop the assigned value, so bindings can only read these
        /// properties; to change state, set the backing field and raise OnPropertyChanged.
        /// </summary>
        public bool IsEnableClick
        {
            get
            {
                return _isEnableClick;
            }

            set
            {
            }
        }

        public string UpdateDetail
        {
            get
            {
                return _updateDetail;
            }

            set
            {
            }
        }

        public int Progress
        {
            get
            {
                return _progress;
            }

            set
            {
            }
        }

        public string IsVisButton
        {
            get
            {
                return _isVisbutton;
            }

            set
            {
            }
        }

        public string IsVisBtn1
        {
            get
            {
                return _isVisbtn1;
            }

            set
            {
            }
        }

        public string IsVisDownLoading
        {
            get
            {
                return _isVisDownLoading;
            }

            set
            {
            }
        }

        public string DownLoadingText
        {
            get
            {
                return _downLoadingText;
            }
            set
            {
                return;
            }
        }

        public string CurrentVersion
        {
            get
            {
                return _currentVersion;
            }
        }

        /// <summary>
        /// Starts as the offered version number, but UpdateProcess and the completion handlers
        /// overwrite it with progress text such as "25%" or the finished message.
        /// </summary>
        public string UpdateVersion
        {
            get
            {
                return _updateVersion;
            }
            set
            {
            }
        }

        public string IsVisClose
        {
            get
            {
                return _isVisClose;
            }
        }

        /// <summary>
        /// Each command is built the first time it is read and then cached, so every binding shares
        /// one instance.
        /// </summary>
        public DelegateCommand OnDownLoadAndUpdateCommand
        {
            get
            {
                if (null == this._onDownLoadAndUpdateCommand)
                {
                    this._onDownLoadAndUpdateCommand = new DelegateCommand(this.DownLoadAndUpdate);
                }
                return this._onDownLoadAndUpdateCommand;
            }
            set
            {
                return;
            }
        }

        public DelegateCommand OnDownLoadBackCommand
        {
            get
            {
                if (null == this._onDownLoadBackCommand)
                {
                    this._onDownLoadBackCommand = new DelegateCommand(this.DownLoadBack);
                }
                return this._onDownLoadBackCommand;
            }
            set
            {
                return;
            }
        }

        public DelegateCommand OnDownLoadAfterCommand
        {
            get
            {
                if (null == this._onDownLoadAfterCommand)
                {
                    this._onDownLoadAfterCommand = new DelegateCommand(this.DownLoadAfter);
                }
                return this._onDownLoadAfterCommand;
            }
            set
            {
                return;
            }
        }

        public bool IsFstFlg
        {
            get
            {
                return _isFstFlg;
            }
            set
            {
            }
        }

        public UpdatingView view
        {
            get
            {
                return _view;
            }
            set
            {
                return;
            }
        }

        public VersionModel verModel
        {
            get
            {
                return _verModel;
            }

            set
            {
                return;
            }
        }

        /// <summary>
        /// verModel must not be null, because its version and msgdetaile are read here. The dialog
        /// opens with the close button and IsVisBtn1 shown and with IsVisButton and the downloading
        /// indicator hidden. CurrentVersion comes from the CurrentVersion key in the running app's
        /// appSettings.
        /// </summary>
        public UpdatingViewModel(UpdatingView view, VersionModel verModel, bool flg)
        {
            this._verModel = verModel;
            this._view = view;
            this._currentVersion = ConfigurationManager.AppSettings.Get("CurrentVersion");
            this._updateVersion = verModel.version;
            this._isVisbutton = "False";
            this._isVisbtn1 = "True";
            this._isVisDownLoading = "False";
            this._isVisClose = "True";
            this._isFstFlg = flg;
            this._updateDetail = verModel.msgdetaile;
        }

        /// <summary>
        /// Each UI-thread call is awaited so that the state changes happen in order, and the
        /// returned bool is not used. DownloadUpdateFile3 is async void and is not awaited, so the
        /// catch below only sees exceptions raised before it first yields; errors during the
        /// transfer are handled inside that method.
        /// </summary>
        private async void DownLoadAndUpdate(object d)
        {
            (await DispatcherHelper.CallOnUIThread(async delegate
            {
                this._isFstFlg = true;
                return true;
            })).ToString();
            try
            {
                (await DispatcherHelper.CallOnUIThread(async delegate
                {
                    this._isVisbutton = "False";
                    this._isVisbtn1 = "False";
                    this._isVisDownLoading = "True";
                    this._downLoadingText = "更新文件下载中";
                    this._isVisClose = "false";
                    // An empty property name tells WPF bindings that all properties changed, so
                    // every field set above refreshes with this one call.
                    this.OnPropertyChanged(string.Empty);
                    return true;
                })).ToString();
                this.DownloadUpdateFile3();
            }
            catch (Exception)
            {
                (await DispatcherHelper.CallOnUIThread(async delegate
                {
                    this._isVisbutton = "True";
                    this._isVisbtn1 = "True";
                    this._isVisDownLoading = "False";
                    this.OnPropertyChanged(string.Empty);
                    return true;
                })).ToString();
                // The message box is modal, so this line waits until the user closes it; the
                // buttons are restored first so the user can retry.
                this.ShowErrMsg("和服务器连接中断！");
            }
        }

        private void DownLoadBack(object d)
        {
            // 安装: 程序目录下的 BnAutoUpdater.exe 把 temp\BN_SAAS.zip 装到程序目录, 本程序先退出
            string appDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            // appDir has its trailing separators trimmed so the quoted path does not end in a
            // backslash, which Windows argument parsing would read as escaping the closing quote.
            // The directory is passed twice, and Shutdown follows at once without waiting for the
            // updater.
            Process.Start(Path.Combine(appDir, "BnAutoUpdater.exe"), "\"" + appDir + "\" \"" + appDir + "\"");
            Application.Current.Shutdown();
        }

        private void DownLoadAfter(object d)
        {
            // Closes the dialog without starting the updater.
            this._view.Close();
        }

        /// <summary>
        /// Only sets fields, so callers run it on the UI thread and raise OnPropertyChanged
        /// afterwards. For example, current 512 and total 2048 give 512*100/2048 = 25, so
        /// UpdateVersion shows "25%", while a total of 0 gives "0%". The multiplication is done in
        /// long, but Convert.ToInt32 throws OverflowException if the ratio goes beyond int range.
        /// </summary>
        public void UpdateProcess(long current, long total)
        {
            // 计算进度值
            this._progress = total > 0 ? Convert.ToInt32(current * 100 / total) : 0;
            this._updateVersion = this._progress.ToString() + "%";
            // Only an exact 100 matches, which needs current to reach total, because integer
            // division rounds 99.9% down to 99%.
            if (this._updateVersion.Equals("100%"))
            {
                this._updateVersion = "100%\r\n\r\n更新完了";
            }
        }

        /// <summary>
        /// First stops any running transfer through CancelDownload, then works on a pool thread. It
        /// asks UpdateFilesManager for the file and downloads it only when there is no local path
        /// or the file is missing, then applies it with UpdateFile. On success the new version is
        /// written to the config file and shown in the dialog. If UpdateFile returns false, the
        /// dialog stays in its downloading state.
        /// </summary>
        public async void DownloadUpdateFile2()
        {
            CancelDownload();
            Task task = Task.Run(async delegate
            {
                var fileName = this._verModel.UpdateFile;

                var fileModel = await UpdateFilesManager.GetInstance().GetFile(fileName);

                if (string.IsNullOrEmpty(fileModel.FilePath) || !File.Exists(fileModel.FilePath))
                {
                    await ApiManagerSaas.GetInstance().DownloadFile(fileName, (current, total) =>
                    {
                        // These progress updates are queued and never awaited, so they can arrive
                        // out of order or after the download has finished.
                        Task.Run(() =>
                        {
                            DispatcherHelper.CallOnUIThread(async delegate
                            {
                                this.UpdateProcess(current, total);
                                this.OnPropertyChanged(string.Empty);
                                return true;
                            });
                        });
                        return;
                    });
                }
                try
                {
                    Task task2 = Task.Run(async delegate
                    {
                        bool success = await UpdateFilesManager.GetInstance().UpdateFile(fileName);
                        if (success)
                        {
                            this.SaveAppSetting("CurrentVersion", this._verModel.CurrentVersion);
                            await DispatcherHelper.CallOnUIThread(async delegate
                            {
                                this._currentVersion = this._verModel.CurrentVersion;
                                this._updateVersion = "100%全部完成";
                                this._isVisbutton = "True";
                                this._isVisbtn1 = "True";
                                this._isVisDownLoading = "False";
                                this.OnPropertyChanged(string.Empty);
                                return true;
                            });
                        }
                        else
                        {
                            return;
                        }
                    });
                    await task2.ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    await DispatcherHelper.CallOnUIThread(async delegate
                    {
                        this._isVisbutton = "True";
                        this._isVisbtn1 = "True";
                        this._isVisDownLoading = "False";
                        this.ShowErrMsg(ex.Message);
                        this.OnPropertyChanged(string.Empty);
                        return true;
                    });
                    return;
                }
            });
            await task.ConfigureAwait(false);
        }

        private static bool ValidateServerCertificate(object sender, object certificate, object chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Opens &lt;exeName&gt;.exe.Config in the app's base directory, with BN_SAAS as the
        /// default name, and saves only modified entries. The key must already exist under
        /// appSettings, because the indexer returns null for a missing key and setting Value on
        /// null then throws. Saving does not reload ConfigurationManager.AppSettings in this
        /// process, so callers also set _currentVersion themselves.
        /// </summary>
        private void SaveAppSetting(string key, object value, string exeName = "BN_SAAS")
        {
            string str = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName + ".exe.Config");
            ExeConfigurationFileMap exeConfigurationFileMap = new ExeConfigurationFileMap();
            exeConfigurationFileMap.ExeConfigFilename = str;
            Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(exeConfigurationFileMap, ConfigurationUserLevel.None);
            configuration.AppSettings.Settings[key].Value = value.ToString();
            configuration.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Called by DownLoadAndUpdate. It gives DownloadFile2 three callbacks: one for received
        /// data, one for completion with a Uri, and one for progress. The first callback keeps no
        /// bytes and always returns 0. On completion it opens the update stream for that Uri
        /// through GetUpdateFileStream2, then saves CurrentVersion on the UI thread and shows the
        /// finished state.
        /// </summary>
        public async void DownloadUpdateFile3()
        {
            Task task = Task.Run(async delegate
            {
                try
                {
                    var fileName = this._verModel.UpdateFile;

                    await ApiManagerSaas.GetInstance().DownloadFile2(fileName, delegate (byte[] buffer, int offset, int count, object ex)
                     {
                         return 0;
                     }, async delegate (Uri uri)
                      {
                          
                          using var inStream = await UpdateFilesManager.GetInstance().GetUpdateFileStream2(fileName, uri);
                          // This UI call is not awaited, so the completion delegate returns, and
                          // the using statement disposes inStream, without waiting for the
                          // settings save.
                          DispatcherHelper.CallOnUIThread(async delegate
                          {
                              this.SaveAppSetting("CurrentVersion", this._verModel.CurrentVersion);
                              this._currentVersion = this._verModel.CurrentVersion;
                              this._updateVersion = "100%全部完成";
                              this._isVisbutton = "True";
                              this._isVisbtn1 = "True";
                              this._isVisDownLoading = "False";
                              this.OnPropertyChanged(string.Empty);
                              return true;
                          });
                      }, delegate (long position, long total, long current, int state, Exception error)
                       {
                           DispatcherHelper.CallOnUIThread(async delegate
                           {
                               // A failure in UpdateProcess, such as an overflow, is shown as an
                               // error, but the refresh below still runs.
                               try
                               {
                                   this.UpdateProcess(current, total);
                               }
                               catch (Exception ex)
                               {
                                   this.ShowErrMsg(ex.Message);
                               }
                               this.OnPropertyChanged(string.Empty);
                               return true;
                           });
                       });
                }
                catch (Exception ex)
                {
                    // Restores the buttons so the download can be retried, then shows the message.
                    await DispatcherHelper.CallOnUIThread(async delegate
                    {
                        this._isVisbutton = "True";
                        this._isVisbtn1 = "True";
                        this._isVisDownLoading = "False";
                        this.ShowErrMsg(ex.Message);
                        this.OnPropertyChanged(string.Empty);
                        return true;
                    });
                }
            });
            await task.ConfigureAwait(false);
        }

        private int OnDataReceived(byte[] buffer, int offset, int count, object state)
        {
            return 0;
        }

        /// <summary>
        /// Shows a modal error box owned by MaterialViewController.Instance.Owner. ShowDialog
        /// blocks until the box is closed, so this method needs the UI thread.
        /// </summary>
        public void ShowErrMsg(string msg)
        {
            BNWizardMessageBox wizardMessageBox = new BNWizardMessageBox();
            wizardMessageBox.Owner = MaterialViewController.Instance.Owner;
            wizardMessageBox.DataContext = new DialogModel()
            {
                Content = msg,
                BtnOkenable = BtnOkenable.CloseAppentable,
                ShowType = MessageType.ERROR
            };
            wizardMessageBox.ShowDialog();
        }

        /// <summary>
        /// Calls CancelTokenSource on the DownloadManager singleton; DownloadUpdateFile2 calls this
        /// before it starts.
        /// </summary>
        private void CancelDownload()
        {
            DownloadManager.GetInstance().CancelTokenSource();
        }
    }
}
