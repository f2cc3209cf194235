/*
 * Application startup. After the base startup it hooks a handler for unhandled UI exceptions,
 * copies config settings into the shared Common, NetUtil and MqttNetApi values, sets up the card
 * readers, then shows the login dialog. Only a confirmed login creates and shows the main window;
 * any other result shuts the application down. The handler logs each unhandled dispatcher
 * exception and marks it handled.
 */
using System.Configuration;
using System.Windows;
using System.Windows.Threading;
using BAA00.Views;
using BN_Base.Comm;
using BN_Base.Net;
using BN_Utils;
using BN_Utils.Log;
using BN_Utils.Utils;
using BNManagerProject.Views;

namespace BNManagerProject
{
    /// <summary>
    /// 程序: 读设置 → 读卡器 → 登录 → 主界面
    /// </summary>
    public partial class App : BN_Base.App
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Registered before the login dialog runs, so exceptions raised on the dispatcher
            // while it is open are logged too.
            this.DispatcherUnhandledException += OnDispatcherUnhandledException;
            // Runs before reader setup and login, so both see the configured values rather than
            // the defaults.
            LoadSettings();
            // 读卡器 (手牌/员工卡/会员卡/身份证/门锁): 按设置选择驱动
            CardReaderFactory.InitCardReaders();

            if (new LoginView().ShowDialog() == true)
            {
                // Switched only after a successful login; from here on, closing the main window
                // ends the application.
                this.ShutdownMode = ShutdownMode.OnMainWindowClose;
                this.MainWindow = new MainWindow();
                this.MainWindow.Show();
            }
            else
            {
                // A cancelled login (ShowDialog returning false or null) ends the application.
                this.Shutdown();
            }
        }

        /// <summary>
        /// 程序设置 (BN_SAAS.exe.config): 服务端, 版本, mqtt, 读卡器
        /// </summary>
        private static void LoadSettings()
        {
            var settings = ConfigurationManager.AppSettings;
            // A missing key keeps the existing value; the mqtt url, user name and password use the
            // same fallback.
            NetUtil.ServerUrl = settings["ServerUrl"] ?? NetUtil.ServerUrl;
            Common.baseUrl = NetUtil.ServerUrl;
            // CurrentVersion and the card-type strings have no fallback and become null when the
            // key is absent.
            Common.CurrentVersion = settings["CurrentVersion"];
            Common.mqttUrl = settings["mqttUrl"] ?? Common.mqttUrl;
            Common.mqttUserName = settings["mqttUserName"] ?? Common.mqttUserName;
            Common.mqttPassword = settings["mqttPassword"] ?? Common.mqttPassword;
            // mqttPort changes only for a valid integer. The numeric reader types below become 0
            // when missing or invalid, because TryParse sets its out value to 0 on failure.
            if (int.TryParse(settings["mqttPort"], out int port))
            {
                Common.mqttPort = port;
            }
            Common.handCardType = settings["handCardType"];
            Common.handCardTypeCom = settings["handCardTypeCom"];
            Common.StaffCardTypeCom = settings["StaffCardTypeCom"];
            Common.memberCardTypeCom = settings["memberCardTypeCom"];
            int.TryParse(settings["memberCardType"], out int memberCardType);
            Common.memberCardType = memberCardType;
            int.TryParse(settings["IDCARD_TYPE"], out int idCardType);
            Common.IDCARD_TYPE = idCardType;
            int.TryParse(settings["rfLockType"], out int rfLockType);
            Common.sysConfig.rfLockType = rfLockType;
            // Copied only after all mqtt values are resolved, so MqttNetApi gets the configured
            // values or the earlier defaults.
            MqttNetApi.DefaultIP = Common.mqttUrl;
            MqttNetApi.DefaultPort = Common.mqttPort;
            MqttNetApi.DefaultUserName = Common.mqttUserName;
            MqttNetApi.DefaultPassword = Common.mqttPassword;
            // 设置页保存的设定: 小票打印机, 语音播报
            SystemConfigure.ViewModels.SystemConfigViewModel.LoadSettings();
        }

        /// <summary>
        /// 未处理的异常: 记日志; 服务端的错误 (BnException) 交给程序的错误处理 (AppInvoke.BnErrInvoke) 显示
        /// </summary>
        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LogHelper.Error("未处理的异常", e.Exception);
            // Only BnException messages are shown to the user; all other exceptions are only
            // logged.
            if (e.Exception is BnException)
                AppInvoke.BnErrInvoke(sender, e.Exception.Message);
            // Marked handled for every exception, so none of them ends the application.
            e.Handled = true;
        }
    }
}
