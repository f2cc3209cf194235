/*
 * Shows the main window's busy overlay through UIHelper and returns an object whose
 * CloseMainDialogHost hides it again. Each Show should be matched by that close call.
 */
using System.Windows.Media;
using BN_Utils.Helpers;

namespace BEA01.Common
{
    /// <summary>
    /// 忙碌遮罩 (主窗口的 DialogHost)
    /// </summary>
    public class OverlayLoadingDlg
    {
        public string Text { get; private set; }

        public static OverlayLoadingDlg Show(string text, FontFamily fontFamily)
        {
            UIHelper.ShowLoading();
            return new OverlayLoadingDlg { Text = text };
        }

        public void CloseMainDialogHost()
        {
            UIHelper.CloseLoading();
        }
    }
}
