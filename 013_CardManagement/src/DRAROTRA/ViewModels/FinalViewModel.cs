/*
 * Wraps the shared UIHelper loading overlay: BeginProcess shows it before work and EndProcess
 * closes it afterwards.
 */
using BN_Utils.Helpers;

namespace DRAROTRA.ViewModels
{
    /// <summary>
    /// 处理中的遮罩 (UIHelper)
    /// </summary>
    public static class FinalViewModel
    {
        public static void BeginProcess()
        {
            UIHelper.ShowLoading();
        }

        public static void EndProcess()
        {
            UIHelper.CloseLoading();
        }
    }
}
