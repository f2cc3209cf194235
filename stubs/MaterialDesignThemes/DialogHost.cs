// Stands in for MaterialDesignThemes.Wpf.DialogHost (MaterialDesignThemes package, not served here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf
{
    public delegate void DialogOpenedEventHandler(object sender, DialogOpenedEventArgs eventArgs);
    public delegate void DialogClosingEventHandler(object sender, DialogClosingEventArgs eventArgs);

    public class DialogOpenedEventArgs : EventArgs
    {
        public DialogOpenedEventArgs(DialogSession session) { Session = session; }
        public DialogSession Session { get; }
    }

    public class DialogClosingEventArgs : EventArgs
    {
        public DialogClosingEventArgs(object parameter) { Parameter = parameter; }
        /// <summary>What the dialog is closed with (the result of Show).</summary>
        public object Parameter { get; }
    }

    public class DialogSession
    {
        private readonly DialogHost host;
        /// <summary>
        /// The library's DialogSession also holds the content and can close the dialog; this stub's
        /// offers only UpdateContent.
        /// </summary>
        internal DialogSession(DialogHost host) { this.host = host; }
        /// <summary>Replaces the content shown in the open dialog.</summary>
        public void UpdateContent(object content) => host.DialogContent = content;
    }

    /// <summary>Shows dialog content over its own content; found by Identifier while loaded.</summary>
    public class DialogHost : ContentControl
    {
        private static readonly List<DialogHost> LoadedHosts = new List<DialogHost>();

        /// <summary>Closes the dialog host the command is routed to; the parameter is the result.</summary>
        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand("CloseDialog", typeof(DialogHost));

        public static readonly DependencyProperty IdentifierProperty =
            DependencyProperty.Register(nameof(Identifier), typeof(object), typeof(DialogHost));
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(DialogHost));
        public static readonly DependencyProperty DialogContentProperty =
            DependencyProperty.Register(nameof(DialogContent), typeof(object), typeof(DialogHost));

        private TaskCompletionSource<object> result;
        private DialogClosingEventHandler closingHandler;

        static DialogHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogHost), new FrameworkPropertyMetadata(typeof(DialogHost)));
        }

        public DialogHost()
        {
            Loaded += (s, e) => { lock (LoadedHosts) if (!LoadedHosts.Contains(this)) LoadedHosts.Add(this); };
            Unloaded += (s, e) => { lock (LoadedHosts) LoadedHosts.Remove(this); };
            CommandBindings.Add(new CommandBinding(CloseDialogCommand,
                (s, e) => CloseDialog(e.Parameter), (s, e) => e.CanExecute = IsOpen));
        }

        public object Identifier { get => GetValue(IdentifierProperty); set => SetValue(IdentifierProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public object DialogContent { get => GetValue(DialogContentProperty); set => SetValue(DialogContentProperty, value); }

        public static Task<object> Show(object content, object dialogIdentifier)
            => Show(content, dialogIdentifier, null, null);

        public static Task<object> Show(object content, object dialogIdentifier, DialogOpenedEventHandler openedEventHandler)
            => Show(content, dialogIdentifier, openedEventHandler, null);

        public static Task<object> Show(object content, object dialogIdentifier,
            DialogOpenedEventHandler openedEventHandler, DialogClosingEventHandler closingEventHandler)
        {
            DialogHost host = Find(dialogIdentifier, true);
            if (!host.Dispatcher.CheckAccess())
                return host.Dispatcher.Invoke(() => Show(content, dialogIdentifier, openedEventHandler, closingEventHandler));
            if (host.IsOpen)
                throw new InvalidOperationException("DialogHost is already open.");
            host.result = new TaskCompletionSource<object>();
            host.closingHandler = closingEventHandler;
            host.DialogContent = content;
            host.IsOpen = true;
            openedEventHandler?.Invoke(host, new DialogOpenedEventArgs(new DialogSession(host)));
            return host.result.Task;
        }

        public static void Close(object dialogIdentifier) => Close(dialogIdentifier, null);

        public static void Close(object dialogIdentifier, object parameter)
        {
            DialogHost host = Find(dialogIdentifier, true);
            host.Dispatcher.Invoke(() => host.CloseDialog(parameter));
        }

        public static bool IsDialogOpen(object dialogIdentifier)
        {
            DialogHost host = Find(dialogIdentifier, false);
            return host != null && host.Dispatcher.Invoke(() => host.IsOpen);
        }

        private void CloseDialog(object parameter)
        {
            if (!IsOpen) return;
            // The closing handler cannot stop the close here; in the library,
            // DialogClosingEventArgs.Cancel keeps the dialog open.
            closingHandler?.Invoke(this, new DialogClosingEventArgs(parameter));
            IsOpen = false;
            DialogContent = null;
            result.TrySetResult(parameter);
        }

        private static DialogHost Find(object identifier, bool required)
        {
            DialogHost[] hosts;
            lock (LoadedHosts) hosts = LoadedHosts.ToArray();
            // With a null identifier this stub takes the last loaded host; the library throws when
            // more than one DialogHost is loaded.
            DialogHost host = hosts.LastOrDefault(h => identifier == null
                || Equals(h.Dispatcher.Invoke(() => h.Identifier), identifier));
            if (host == null && required)
                throw new InvalidOperationException($"No loaded DialogHost has the Identifier '{identifier}'.");
            return host;
        }
    }
}
