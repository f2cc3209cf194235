using PrideTro.Model;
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
            quene_model = new QueneModel();
            quene_voice_Model = new QueneVoiceModel();
            new MainWindow().Show();
        }
    }
}
