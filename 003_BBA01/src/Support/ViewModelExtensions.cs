/*
 * Lets any BaseViewModel show an OK-only message box through MessageBoxDlg, with a default title
 * when none is given.
 */
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 视图模型的提示写法 => MessageBoxDlg
    /// </summary>
    public static class ViewModelExtensions
    {
        public static void ShowMessageBox(this BaseViewModel viewModel, string message, string title = "提示")
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(message, title, System.Windows.MessageBoxButton.OK);
        }
    }
}
