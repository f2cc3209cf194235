using System.Windows;

namespace BnAutoUpdater.Comm
{
    /// <summary>
    /// 更新程序的公共参数
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 主窗口(更新窗口的Owner)
        /// </summary>
        public static Window MainView { get; set; }

        /// <summary>
        /// 更新目录(更新包放在其下 temp\BN_SAAS.zip)
        /// </summary>
        public static string updateDir { get; set; }

        /// <summary>
        /// 程序安装目录
        /// </summary>
        public static string appDir { get; set; }
    }
}
