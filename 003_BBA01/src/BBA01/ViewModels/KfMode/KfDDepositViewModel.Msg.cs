/*
 * Shows the given text in an OK-only message box titled 提示.
 */
namespace BBA01.ViewModels.KfMode
{
    public partial class KfDDepositViewModel
    {
        private void ShowMsgBox(string e)
        {
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(e, "提示", System.Windows.MessageBoxButton.OK);
        }
    }
}
