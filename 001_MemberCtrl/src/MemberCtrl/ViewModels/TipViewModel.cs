/*
 * Shows a completion message through MessageBoxDlg; a null or empty tip shows nothing.
 */
namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 操作完成的提示
    /// </summary>
    public static class TipViewModel
    {
        public static void ShowTip(string tip)
        {
            if (!string.IsNullOrEmpty(tip))
            {
                MessageBoxDlg.MessageBoxDlg.Show(tip);
            }
        }
    }
}
