/*
 * Async-shaped wrappers over UIHelper's busy overlay and LogHelper. Both returned tasks are
 * already completed, because the work happens synchronously before they return.
 */
using System.Threading.Tasks;
using BN_Utils.Helpers;

namespace BN_Utils
{
    /// <summary>
    /// 忙碌遮罩 (主窗口的 RootDialog) 与日志
    /// </summary>
    public static class LibCommonHelper
    {
        public static Task View_OpenAsync(object progressDialog)
        {
            UIHelper.ShowLoading();
            return Task.CompletedTask;
        }

        public static Task View_CloseAsync()
        {
            UIHelper.CloseLoading();
            return Task.CompletedTask;
        }

        public static void UtilityLog(string msg)
        {
            LogHelper.Info(msg);
        }
    }
}
