/*
 * Builds and shows the program's message-box window. Create makes one with a message, title, icon
 * and the buttons of a MessageBoxButton (through SetButtons), and Ask shows it modally on the
 * application's UI thread over the active window and returns Result. AskAsync queues Ask on that
 * dispatcher so the caller does not wait, and the static Show, MessageBoxEx, ShowMsg and ShowAsync
 * members all end in Ask or AskAsync. A button click stores its result; during the overridden
 * ShowDialog it sets DialogResult, which ends the modal loop, and otherwise it closes the window.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MaterialDesignThemes.Wpf;

namespace MessageBoxDlg
{
    /// <summary>
    /// The program's message box: title, message, icon and the buttons of a MessageBoxButton,
    /// shown modally over the active window; Result is the button pressed.
    /// </summary>
    public partial class MessageBoxDlg : Window
    {
        /// <summary>
        /// True only while the overridden ShowDialog runs; OnButtonClick reads it because WPF lets
        /// DialogResult be set only on a window shown by ShowDialog and throws
        /// InvalidOperationException otherwise.
        /// </summary>
        private bool modal;
        /// <summary>
        /// The string last given to MessageImageSource, so the getter returns it rather than the
        /// converted image.
        /// </summary>
        private string imageSource;

        public MessageBoxDlg()
        {
            InitializeComponent();
            // Starts with OK alone, so a box made by either constructor has one default button
            // until SetButtons is called again.
            SetButtons(MessageBoxButton.OK);
        }

        public MessageBoxDlg(string msg) : this()
        {
            MessageStr = msg;
        }

        /// <summary>The button pressed (the default result while none is).</summary>
        public MessageBoxResult Result { get; private set; }

        public string MessageWarningLabel { get => Title; set => Title = value; }

        public string MessageStr { get => MessageText.Text; set => MessageText.Text = value; }

        public string MessageImageSource
        {
            get => imageSource;
            set
            {
                imageSource = value;
                // ImageSourceConverter turns a URI string into an image; a string it cannot parse
                // throws here, after imageSource has already been stored, while null or empty
                // clears the picture.
                Picture.Source = string.IsNullOrEmpty(value) ? null : (ImageSource)new ImageSourceConverter().ConvertFromString(value);
                Picture.Visibility = Picture.Source == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public string MessageOkBtnStr { get => ButtonOk.Content as string; set => ButtonOk.Content = value; }

        public string MessageCancelBtnStr { get => ButtonCancel.Content as string; set => ButtonCancel.Content = value; }

        /// <summary>
        /// Hidden counts as not visible, since only Visible gives true.
        /// </summary>
        public bool MessageCancelBtnIsVisible
        {
            get => ButtonCancel.Visibility == Visibility.Visible;
            set => ButtonCancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public ICommand MessageOkCommand { get => ButtonOk.Command; set => ButtonOk.Command = value; }

        /// <summary>Shows the box modally; true when OK or Yes was pressed.</summary>
        public new bool? ShowDialog()
        {
            // The flag brackets base.ShowDialog so clicks during it set DialogResult; finally
            // clears it even when ShowDialog throws. Being new rather than override, it runs only
            // when called through a MessageBoxDlg reference.
            modal = true;
            try { return base.ShowDialog(); }
            finally { modal = false; }
        }

        public bool? ShowDialog(string title, string msg)
        {
            Title = title;
            MessageStr = msg;
            // The active window is used only when no owner was set; ActiveWindow may also give
            // null, which leaves the box unowned.
            if (Owner == null) Owner = ActiveWindow();
            return ShowDialog();
        }

        /// <summary>Shows msg in this box; with autoCloseTimespan (ms) the message goes again after that time.</summary>
        public void ShowErrMsg(string msg, int autoCloseTimespan = 0)
        {
            MessageStr = msg;
            // Zero or a negative time leaves the message in place.
            if (autoCloseTimespan <= 0) return;
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(autoCloseTimespan) };
            timer.Tick += (s, e) =>
            {
                // Stopped first so the tick runs once.
                timer.Stop();
                // Clears only a message this call set. Example: ShowErrMsg("a", 3000), then
                // ShowErrMsg("b") one second later; at three seconds MessageStr is "b", so it
                // stays.
                if (MessageStr == msg) MessageStr = string.Empty;
            };
            timer.Start();
        }

        /// <summary>OK/Cancel box; true when OK was pressed.</summary>
        public static async Task<bool> ShowMsg(string title, string msg)
            => await AskAsync(msg, title, MessageBoxButton.OKCancel) == MessageBoxResult.OK;

        public static MessageBoxResult Show(string msg) => Ask(msg, string.Empty, MessageBoxButton.OK);

        /// <summary>Shows the box without blocking and calls callback with the button pressed.</summary>
        public static async void Show(string msg, string title, MessageBoxButton button, MessageBoxResultView defaultResult,
            PackIconKind icon, Action<MessageBoxResultView> callback)
        {
            // The casts work because MessageBoxResultView uses MessageBoxResult's numbers; being
            // async void, an exception here reaches the dispatcher, not the caller.
            MessageBoxResult result = await AskAsync(msg, title, button, icon, (MessageBoxResult)defaultResult);
            callback?.Invoke((MessageBoxResultView)result);
        }

        public static MessageBoxResult MessageBoxEx(string msg, string title, MessageBoxButton button) => Ask(msg, title, button);

        /// <summary>OK box on the UI thread without blocking the caller (at once when there is no application); completes with the button pressed.</summary>
        public static Task<MessageBoxResult> ShowAsync(string msg, string title)
        {
            Dispatcher ui = Application.Current?.Dispatcher;
            // With no Application the box shows at once on the calling thread and the task is
            // already complete; otherwise Ask is queued on the UI dispatcher and the task
            // completes when the box closes.
            return ui == null ? Task.FromResult(Ask(msg, title, MessageBoxButton.OK)) : ui.InvokeAsync(() => Ask(msg, title, MessageBoxButton.OK)).Task;
        }

        internal static MessageBoxDlg Create(string msg, string title, MessageBoxButton button, PackIconKind icon = PackIconKind.Null)
        {
            var dlg = new MessageBoxDlg(msg) { Title = title ?? string.Empty };
            dlg.SetButtons(button);
            dlg.KindIcon.Kind = icon;
            // PackIconKind.Null hides the icon.
            dlg.KindIcon.Visibility = icon == PackIconKind.Null ? Visibility.Collapsed : Visibility.Visible;
            return dlg;
        }

        internal static MessageBoxResult Ask(string msg, string title, MessageBoxButton button, PackIconKind icon = PackIconKind.Null,
            MessageBoxResult defaultResult = MessageBoxResult.None, Window owner = null)
        {
            // With no Application, CurrentDispatcher is the calling thread's own, so CheckAccess
            // passes and the box shows on that thread.
            Dispatcher ui = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            // A worker thread blocks here until the UI thread has shown and closed the box, then
            // gets the same result.
            if (!ui.CheckAccess())
                return ui.Invoke(() => Ask(msg, title, button, icon, defaultResult, owner));
            MessageBoxDlg dlg = Create(msg, title, button, icon);
            // Preset so closing by the title bar, with no click, returns defaultResult (None
            // unless given).
            dlg.Result = defaultResult;
            dlg.Owner = owner ?? ActiveWindow();
            // Goes through the new ShowDialog, so modal is set and a click sets DialogResult.
            dlg.ShowDialog();
            return dlg.Result;
        }

        /// <summary>
        /// Always queued, even from the UI thread, so the caller returns at once; the task
        /// completes when Ask's modal loop ends.
        /// </summary>
        internal static Task<MessageBoxResult> AskAsync(string msg, string title, MessageBoxButton button,
            PackIconKind icon = PackIconKind.Null, MessageBoxResult defaultResult = MessageBoxResult.None, Window owner = null)
            => (Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher)
                .InvokeAsync(() => Ask(msg, title, button, icon, defaultResult, owner)).Task;

        /// <summary>The active window of the program (else its main window while shown); the owner of a box.</summary>
        public static Window ActiveWindow()
        {
            Application app = Application.Current;
            if (app == null) return null;
            // The first active window wins, then the main window if visible, else null. Example:
            // main window hidden and nothing active gives null, so the box has no owner.
            return app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive)
                ?? (app.MainWindow != null && app.MainWindow.IsVisible ? app.MainWindow : null);
        }

        internal void SetButtons(MessageBoxButton button)
        {
            // OK shows for OK and OKCancel, Yes and No for YesNo and YesNoCancel, Cancel for the
            // two Cancel kinds. Example: YesNoCancel shows Yes, No and Cancel, with Yes as the
            // default button.
            bool ok = button == MessageBoxButton.OK || button == MessageBoxButton.OKCancel;
            bool yesNo = button == MessageBoxButton.YesNo || button == MessageBoxButton.YesNoCancel;
            bool cancel = button == MessageBoxButton.OKCancel || button == MessageBoxButton.YesNoCancel;
            ButtonOk.Visibility = ok ? Visibility.Visible : Visibility.Collapsed;
            ButtonYes.Visibility = ButtonNo.Visibility = yesNo ? Visibility.Visible : Visibility.Collapsed;
            ButtonCancel.Visibility = cancel ? Visibility.Visible : Visibility.Collapsed;
            ButtonOk.IsDefault = ok;
            ButtonYes.IsDefault = yesNo;
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // The clicked button's Tag must hold a boxed MessageBoxResult; any other type throws
            // InvalidCastException.
            Result = (MessageBoxResult)((Button)sender).Tag;
            // In the modal case DialogResult true (OK or Yes) or false closes the window and
            // becomes ShowDialog's return; otherwise Close raises Closed, where non-blocking
            // callers read Result.
            if (modal)
                DialogResult = Result == MessageBoxResult.OK || Result == MessageBoxResult.Yes;
            else
                Close();
        }
    }
}
