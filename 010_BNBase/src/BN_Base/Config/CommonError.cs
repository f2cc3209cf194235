/*
 * Shows a message in a modal error dialog owned by the given window, blocking until the dialog
 * closes.
 */
using System.Windows;

namespace BN_Base.Config
{
    /// <summary>
    /// 窗口上的错误提示
    /// </summary>
    public static class CommonError
    {
        public static void OpeErrorBar(Window owner, string msg)
        {
            var dlg = new MessageBoxDlg.MessageBoxDlg(msg) { Title = "错误", Owner = owner };
            dlg.ShowDialog();
        }
    }
}
