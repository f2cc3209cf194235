using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using MaterialDesignThemes.Wpf;

namespace MessageBoxDlg.Dlg
{
    public static class Dialog
    {
        /// <summary>Closes a busy dialog: a window, or content shown in a DialogHost.</summary>
        public static void CloseProgressDialog(object dialog)
        {
            if (dialog is DispatcherObject target && !target.Dispatcher.CheckAccess())
                target.Dispatcher.Invoke(() => CloseProgressDialog(dialog));
            else if (dialog is Window window)
                window.Close();
            else if (dialog is IInputElement element)
                DialogHost.CloseDialogCommand.Execute(null, element);
        }

        /// <summary>Shows msg with an OK button over owner's window without blocking; true when OK was pressed.</summary>
        public static async Task<bool> MessageBoxPageAsync(object owner, string msg)
        {
            Window window = owner is DependencyObject element ? Window.GetWindow(element) : null;
            return await MessageBoxDlg.AskAsync(msg, string.Empty, MessageBoxButton.OK, owner: window) == MessageBoxResult.OK;
        }
    }
}
