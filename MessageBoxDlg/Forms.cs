using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace MessageBoxDlg
{
    /// <summary>The button pressed, as the callback form of MessageBoxDlg.Show gives it (values of MessageBoxResult).</summary>
    public enum MessageBoxResultView
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }

    public static class MessageBox
    {
        /// <summary>Builds the box (not shown: set Owner, then ShowDialog); showCancel adds Cancel, helpTip is a grey line under the message.</summary>
        public static MessageBoxDlg Show(string title, string msg, bool showCancel, object helpTip)
        {
            MessageBoxDlg dlg = MessageBoxDlg.Create(msg, title, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK);
            dlg.HelpText.Text = Convert.ToString(helpTip);
            dlg.HelpText.Visibility = string.IsNullOrEmpty(dlg.HelpText.Text) ? Visibility.Collapsed : Visibility.Visible;
            return dlg;
        }
    }

    public class MessageBoxDialog : MessageBoxDlg
    {
        public MessageBoxDialog()
        {
        }

        public MessageBoxDialog(string msg) : base(msg)
        {
        }

        /// <summary>Shows the box without blocking; completes with the button pressed when it closes.</summary>
        public Task<MessageBoxResult> ShowAsync()
        {
            var closed = new TaskCompletionSource<MessageBoxResult>();
            Closed += (s, e) => closed.TrySetResult(Result);
            if (Owner == null) Owner = ActiveWindow();
            Show();
            return closed.Task;
        }

        /// <summary>Shows a one-button box over owner's window without blocking; okAction runs when the button is pressed.</summary>
        public static void showPromptSingleDialog(out MessageBoxDialog dialog, object owner, string title, string msg, string okText, Action okAction)
        {
            var shown = new MessageBoxDialog(msg) { Title = title, MessageOkBtnStr = okText };
            shown.Owner = owner is DependencyObject element ? Window.GetWindow(element) : null;
            shown.Closed += (s, e) =>
            {
                if (shown.Result == MessageBoxResult.OK) okAction?.Invoke();
            };
            shown.ShowAsync();
            dialog = shown;
        }
    }

    /// <summary>A Yes (and No when noText is given) question; Show runs YesAction or NoAction with the answer.</summary>
    public class MassBoxDlgViewModel
    {
        public MassBoxDlgViewModel(string message, string yesText, string noText, string title, string token = null)
        {
            Message = message;
            YesText = yesText;
            NoText = noText;
            Title = title;
            Token = token;
        }

        public string Message { get; }
        public string YesText { get; }
        public string NoText { get; }
        public string Title { get; }
        public string Token { get; }
        public DlgCommand YesAction { get; } = new DlgCommand();
        public DlgCommand NoAction { get; } = new DlgCommand();

        public MessageBoxResult Show()
        {
            MessageBoxDlg dlg = MessageBoxDlg.Create(Message, Title, MessageBoxButton.YesNo);
            dlg.ButtonYes.Content = YesText;
            dlg.ButtonNo.Content = NoText;
            dlg.ButtonNo.Visibility = string.IsNullOrEmpty(NoText) ? Visibility.Collapsed : Visibility.Visible;
            dlg.Owner = MessageBoxDlg.ActiveWindow();
            dlg.ShowDialog();
            (dlg.Result == MessageBoxResult.Yes ? YesAction : NoAction).Execute(this);
            return dlg.Result;
        }
    }

    /// <summary>A command whose Executed event is raised by Execute.</summary>
    public class DlgCommand : ICommand
    {
        public event Action<object> Executed;
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => Executed?.Invoke(parameter);
    }
}
