/*
 * Singleton that forwards showing and hiding of the busy overlay to UIHelper's loading methods.
 */
using BN_Utils.Helpers;

namespace BN_Base
{
    /// <summary>
    /// 程序的忙碌遮罩 (UIHelper)
    /// </summary>
    public class AppUpdater
    {
        public static AppUpdater Instance { get; } = new AppUpdater();

        public void ShowBusy(string msg)
        {
            UIHelper.ShowLoading();
        }

        public void HideBusy()
        {
            UIHelper.CloseLoading();
        }
    }
}
