/*
 * Starts the queue-ticket program: it creates the shared settings and voice objects, sets up the
 * staff card reader from configuration, then shows the main window.
 */
using BN_Base.Comm;
using BN_Utils.Utils.StaffCard;
using PrideTro.Model;
using System.Configuration;
using System.Windows;

namespace PrideTro
{
    /// <summary>
    /// 排队取号程序
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 设置
        /// </summary>
        public static QueneModel quene_model;

        /// <summary>
        /// 取号语音
        /// </summary>
        public static QueneVoiceModel quene_voice_Model;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // These statics must be set before MainWindow is created, because its view model reads
            // App.quene_model in its constructor.
            quene_model = new QueneModel();
            quene_voice_Model = new QueneVoiceModel();
            // 员工卡读卡器: 设置 StaffCardTypeCom 的串口 (空为不读卡)
            Common.StaffCardTypeCom = ConfigurationManager.AppSettings["StaffCardTypeCom"];
            StaffCardHandler.Reader = CardReaderFactory.CreateStaffCardService(Common.StaffCardTypeCom);
            new MainWindow().Show();
        }
    }
}
