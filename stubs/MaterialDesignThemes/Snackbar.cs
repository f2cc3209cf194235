// Stands in for MaterialDesignThemes.Wpf.Snackbar and its message queue (MaterialDesignThemes package, not served here).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>A short note at the bottom of a view: shows its Message while IsActive.</summary>
    [ContentProperty(nameof(Message))]
    public class Snackbar : Control
    {
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(nameof(Message), typeof(SnackbarMessage), typeof(Snackbar));
        public static readonly DependencyProperty MessageQueueProperty =
            DependencyProperty.Register(nameof(MessageQueue), typeof(ISnackbarMessageQueue), typeof(Snackbar),
                new PropertyMetadata(null, (d, e) => (e.NewValue as SnackbarMessageQueue)?.Pair((Snackbar)d)));
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(Snackbar),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((Snackbar)d).OnIsActiveChanged((bool)e.OldValue, (bool)e.NewValue)));

        static Snackbar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Snackbar), new FrameworkPropertyMetadata(typeof(Snackbar)));
        }

        public Snackbar()
        {
            Message = new SnackbarMessage();
        }

        public SnackbarMessage Message { get => (SnackbarMessage)GetValue(MessageProperty); set => SetValue(MessageProperty, value); }
        public ISnackbarMessageQueue MessageQueue { get => (ISnackbarMessageQueue)GetValue(MessageQueueProperty); set => SetValue(MessageQueueProperty, value); }
        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }

        public event RoutedPropertyChangedEventHandler<bool> IsActiveChanged;
        /// <summary>Raised when the snackbar stops showing.</summary>
        public event EventHandler Hidden;

        /// <summary>The button showing Message.ActionContent.</summary>
        public Button ActionButton => TemplatePart("PART_ActionButton");
        /// <summary>A second button, collapsed until made visible.</summary>
        public Button ActionButton2 => TemplatePart("PART_ActionButton2");

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            foreach (string name in new[] { "PART_ActionButton", "PART_ActionButton2" })
                if (GetTemplateChild(name) is Button button) button.Click += (s, e) => OnActionClick();
        }

        private Button TemplatePart(string name)
        {
            ApplyTemplate();
            return GetTemplateChild(name) as Button;
        }

        private void OnActionClick()
        {
            (MessageQueue as SnackbarMessageQueue)?.RunAction();
            IsActive = false;
        }

        private void OnIsActiveChanged(bool oldValue, bool newValue)
        {
            IsActiveChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<bool>(oldValue, newValue));
            if (newValue) return;
            Hidden?.Invoke(this, EventArgs.Empty);
            (MessageQueue as SnackbarMessageQueue)?.OnHidden(this);
        }
    }

    /// <summary>The content of a snackbar and the text of its action button.</summary>
    public class SnackbarMessage : ContentControl
    {
        public static readonly DependencyProperty ActionContentProperty =
            DependencyProperty.Register(nameof(ActionContent), typeof(object), typeof(SnackbarMessage));

        public object ActionContent { get => GetValue(ActionContentProperty); set => SetValue(ActionContentProperty, value); }
    }

    /// <summary>
    /// This interface keeps only two Enqueue overloads and Clear, whereas the real one also
    /// declares further overloads, generic ones among them.
    /// </summary>
    public interface ISnackbarMessageQueue
    {
        void Enqueue(object content);
        void Enqueue(object content, object actionContent, Action actionHandler);
        void Clear();
    }

    /// <summary>Shows queued messages on its snackbar one after another, each for the message duration.</summary>
    public class SnackbarMessageQueue : ISnackbarMessageQueue
    {
        private readonly Queue<(object Content, object ActionContent, Action Handler)> pending =
            new Queue<(object, object, Action)>();
        private readonly TimeSpan duration;
        private Snackbar snackbar;
        private DispatcherTimer timer;
        private Action currentHandler;
        private bool showing;

        public SnackbarMessageQueue() : this(TimeSpan.FromSeconds(3)) { }

        public SnackbarMessageQueue(TimeSpan messageDuration)
        {
            duration = messageDuration;
        }

        public void Enqueue(object content) => Enqueue(content, null, null);

        public void Enqueue(object content, object actionContent, Action actionHandler)
        {
            lock (pending) pending.Enqueue((content, actionContent, actionHandler));
            snackbar?.Dispatcher.BeginInvoke(new Action(ShowNext));
        }

        public void Clear()
        {
            lock (pending) pending.Clear();
        }

        /// <summary>
        /// Each new pairing replaces the earlier snackbar, so only the last snackbar given this
        /// queue shows its messages, whereas the real queue can pair with several snackbars at
        /// once.
        /// </summary>
        internal void Pair(Snackbar target)
        {
            snackbar = target;
            target.Dispatcher.BeginInvoke(new Action(ShowNext));
        }

        internal void RunAction()
        {
            Action handler = currentHandler;
            currentHandler = null;
            handler?.Invoke();
        }

        internal void OnHidden(Snackbar source)
        {
            if (source != snackbar || !showing) return;
            showing = false;
            timer.Stop();
            currentHandler = null;
            source.Dispatcher.BeginInvoke(new Action(ShowNext));
        }

        private void ShowNext()
        {
            (object Content, object ActionContent, Action Handler) next;
            lock (pending)
            {
                if (showing || snackbar == null || pending.Count == 0) return;
                next = pending.Dequeue();
            }
            if (timer == null)
            {
                // The timer counts down regardless of the mouse, whereas the real queue holds a
                // message on screen while the pointer is over the snackbar.
                timer = new DispatcherTimer(DispatcherPriority.Normal, snackbar.Dispatcher) { Interval = duration };
                timer.Tick += (s, e) => snackbar.IsActive = false;
            }
            showing = true;
            currentHandler = next.Handler;
            snackbar.Message = new SnackbarMessage { Content = next.Content, ActionContent = next.ActionContent };
            snackbar.IsActive = true;
            timer.Start();
        }
    }

    /// <summary>XAML: <c>MessageQueue="{materialDesign:MessageQueue}"</c> gives the snackbar a new queue.</summary>
    [MarkupExtensionReturnType(typeof(SnackbarMessageQueue))]
    public class MessageQueueExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => new SnackbarMessageQueue();
    }
}
