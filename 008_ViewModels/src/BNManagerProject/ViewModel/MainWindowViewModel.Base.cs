/*
 * Partial part of the main window view model that reads and writes program settings, runs
 * background work, opens popup windows, checks the network and the server, compares versions and
 * switches menu entries. Settings come from appSettings through ConfigurationManager, and
 * EditConfigValue saves and then refreshes that section so that later GetConfigValue calls see the
 * new value. OnChaged is where a menu selection lands. Dialog entries get a new window on every
 * selection and then give the selection back to the view being shown. Page entries create their
 * content once and reuse it.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BN_Base.Comm;
using BN_Base.Net;
using BN_Utils;
using BN_Utils.Services;
using BN_Utils.Utils;

namespace BNManagerProject.ViewModel
{
    /// <summary>
    /// 主界面用到的设置, 网络, 版本与窗口方法
    /// </summary>
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// Backing field for UpdateStatus; only the property setter raises the change notification.
        /// </summary>
        string _updateStatus;//更新状态

        /// <summary>
        /// 更新状态
        /// </summary>
        public string UpdateStatus
        {
            get { return _updateStatus; }
            set
            {
                _updateStatus = value;
                // The string must match the property name exactly, or bound controls will not
                // refresh.
                base.NotifyPropertyChanged("UpdateStatus");
            }
        }

        /// <summary>
        /// 大厅模式: true 传统, false 简单
        /// </summary>
        public bool IsSinTrad { get; private set; }

        /// <summary>
        /// 程序设置 (BN_SAAS.exe.config 的 appSettings) 的值, 没有时为 defaultValue
        /// </summary>
        public string GetConfigValue(string key, string defaultValue = "")
        {
            // The indexer returns null for a missing key, which turns into defaultValue; a key
            // that is present with an empty value returns "" and not the default.
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        /// <summary>
        /// 改写程序设置并保存
        /// </summary>
        public void EditConfigValue(string key, string value)
        {
            // Opens the exe's own config file for writing, because
            // ConfigurationManager.AppSettings can only be read.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.AppSettings.Settings[key] == null)
                config.AppSettings.Settings.Add(key, value);
            else
                config.AppSettings.Settings[key].Value = value;
            // Modified writes only the settings that changed.
            config.Save(ConfigurationSaveMode.Modified);
            // Drops the cached appSettings section; without this, GetConfigValue keeps returning
            // the old value until the program restarts.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// 改写门店的设置 (同程序设置)
        /// </summary>
        public void EditZbConfig(string key, string value)
        {
            // Store settings share the program's appSettings, so the same key space and the same
            // save path apply.
            EditConfigValue(key, value);
        }

        /// <summary>
        /// 视图或文件的路径 (本程序原样使用)
        /// </summary>
        public string AfterRootNodeStr(string path)
        {
            // Returns the path unchanged.
            return path;
        }

        /// <summary>
        /// Runs the action on the thread pool and logs any exception it throws, so the returned
        /// task never faults and callers that await it never see the error.
        /// </summary>
        public Task taskrun(Action action)
        {
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    LogHelper.Instance.Error("后台任务出错", ex);
                }
            });
        }

        /// <summary>
        /// Unlike the Action overload, exceptions are not caught here: they fault the task and come
        /// back out on await or Result.
        /// </summary>
        public Task<T> taskrun<T>(Func<T> func)
        {
            return Task.Run(func);
        }

        /// <summary>
        /// Stores the hall mode read by IsSinTrad; true means traditional.
        /// </summary>
        public void SinTrad(bool isTrad)
        {
            IsSinTrad = isTrad;
        }

        /// <summary>
        /// 登录员工的姓名
        /// </summary>
        public string SubNameSql()
        {
            // Gives "" when no user is logged in or the user has no name.
            return Common.userInfo?.name ?? "";
        }

        /// <summary>
        /// 弹出消息窗口
        /// </summary>
        public void OpenNewWindow(string code, string content)
        {
            // code is used as both the window's Tag (location) and its title; wrapped text with a
            // 20-pixel margin is the content.
            PopupOpenNewWindow(code, code, new TextBlock { Text = content, Margin = new Thickness(20), TextWrapping = TextWrapping.Wrap });
        }

        /// <summary>
        /// 弹出显示视图的窗口
        /// </summary>
        public void PopupOpenNewWindow(string location, string title, object content)
        {
            // The window is built inside the delegate handed to DispatcherHelper.RunAsync.
            // CenterOwner places it over the main window, and Show returns at once.
            DispatcherHelper.RunAsync(() => new Window
            {
                Title = title,
                Tag = location,
                Content = content,
                Owner = Application.Current.MainWindow,
                ShowInTaskbar = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            }.Show());
        }

        /// <summary>
        /// mqtt 数据: "Update" 是否与已存的不同 (需要更新), "UReturn" 更新之后记录
        /// </summary>
        public bool MqttUDordtcheck(string type, string keyViewPath, string payload)
        {
            // For "Update" the result is true when nothing is stored for the key or the stored
            // text differs, e.g. stored "a" with payload "a" gives false. Any other type only logs
            // and returns true, and this method never stores the payload.
            if (type == "Update")
            {
                return !MqttPayLoad.TryGetValue(keyViewPath, out string stored) || stored != payload;
            }
            LogHelper.Instance.Info("已同步 " + keyViewPath);
            return true;
        }

        /// <summary>
        /// 网络是否连接
        /// </summary>
        public bool IsFirstDetectionConnected()
        {
            // True as soon as any network interface is up; it says nothing about whether the
            // server can be reached.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// 服务端是否可连接
        /// </summary>
        public bool IsConnected()
        {
            // Any failure (a malformed ServerUrl, a refused connection, a DNS error) gives false.
            try
            {
                // ServerUrl must be an absolute URI; when it names no port, the scheme's default
                // is used (80 for http, 443 for https).
                Uri uri = new Uri(NetUtil.ServerUrl);
                using (var client = new TcpClient())
                {
                    // Wait(3000) returns false if the connection has not finished within 3
                    // seconds. A refused connection faults the task, so Wait throws, and the catch
                    // turns that into false.
                    return client.ConnectAsync(uri.Host, uri.Port).Wait(3000) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查打印机
        /// </summary>
        public void CheckPrint()
        {
            // A new print service is created on each call.
            new BN_PrintService.BN_PrintHttpService().初始化打印机流程();
        }

        /// <summary>
        /// 本地版本 (设置 CurrentVersion); checkUpdate 时随即检查更新
        /// </summary>
        public void GetVersion(bool checkUpdate)
        {
            // An empty string when CurrentVersion is missing.
            Version = GetConfigValue("CurrentVersion");
            if (checkUpdate)
                UpdateVersion();
        }

        /// <summary>
        /// 版本比较: v1 新于 v2 为 1, 相同为 0, 旧为 -1
        /// </summary>
        public int Compare(string v1, string v2)
        {
            // When both strings parse, they are compared field by field as numbers: "1.10.0"
            // against "1.9.0" gives 1.
            if (System.Version.TryParse(v1, out var a) && System.Version.TryParse(v2, out var b))
                return a.CompareTo(b) > 0 ? 1 : a.CompareTo(b) < 0 ? -1 : 0;
            // Otherwise only the sign of an ordinal string comparison is used, with null read as
            // "": "1.2a" against "1.2b" gives -1.
            return Math.Sign(string.CompareOrdinal(v1 ?? "", v2 ?? ""));
        }

        /// <summary>
        /// 切换菜单: 选中该项, 显示其视图 (首次选中时创建); 未选中时收到过 mqtt 更新的, 此时刷新.
        /// 窗口的入口: 以主界面的对话框打开, 关闭后仍选中显示中的视图
        /// </summary>
        public void OnChaged(ToolBarViewModel item)
        {
            // Dialog entries never keep Content; a new window is created each time.
            if (item.IsDialog)
            {
                // When CreateView fails or returns something that is not a Window, nothing opens,
                // but the selection is still restored below.
                if (CreateView(item) is Window window)
                {
                    window.Owner = mainView;
                    // Show returns immediately. ShowDialog blocks until the window closes, so the
                    // reselection below runs only after that.
                    if (item.IsModeless)
                        window.Show();
                    else
                        window.ShowDialog();
                }
                // Reselects the entry whose Content is the view on screen. Dialog entries have
                // null Content, so they are never left selected, and when nothing is shown no
                // entry is selected.
                foreach (var so in SourceCollection)
                {
                    so.IsSelected = so.Content != null && so.Content == SelectViewContent;
                }
                // When no entry matched, the previous SelectedView is kept.
                SelectedView = SourceCollection.FirstOrDefault(so => so.IsSelected) ?? SelectedView;
                return;
            }
            // Lazy creation: if CreateView fails, Content stays null and creation is tried again
            // on the next selection.
            if (item.Content == null && item.View != null)
            {
                item.Content = CreateView(item);
            }
            // Exactly this entry ends up selected; all others are cleared.
            foreach (var so in SourceCollection)
            {
                so.IsSelected = so == item;
            }
            SelectViewContent = item.Content;
            // The pending flag is cleared before protectsubview refreshes the view.
            if (item.IsMqttUpdate)
            {
                item.IsMqttUpdate = false;
                protectsubview(item);
            }
        }
    }
}
