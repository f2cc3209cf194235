/*
 * Ends the hand-card wait by closing the shared UIHelper loading overlay.
 */
using BN_Utils.Helpers;

namespace DRAROTRA
{
    /// <summary>
    /// 等待刷手牌的遮罩
    /// </summary>
    public static class DialogHelper
    {
        public static void CloseHandCommonWithey()
        {
            UIHelper.CloseLoading();
        }
    }
}
