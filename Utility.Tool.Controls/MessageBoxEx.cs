/*
 * A window built in code whose title, message and button text bind to a PlaintMessageBoxViewModel
 * set as DataContext; its button runs that model's ButtonCommand. OnDataContextCreated is called
 * on each DataContext change, and also at once if a context already exists when it is assigned;
 * OnMessageShowed is called after the content renders. ShowError is separate and shows a blocking
 * error box through MessageBoxDlg.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Utility.Tool.Controls
{
    /// <summary>
    /// 提示窗口: 显示 PlaintMessageBoxViewModel 的标题、内容和按钮; 显示后调用 OnMessageShowed
    /// </summary>
    public class MessageBoxEx : Window
    {
        public MessageBoxEx()
        {
            SizeToContent = SizeToContent.Height;
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(Bound(new TextBlock { FontWeight = FontWeights.Bold }, TextBlock.TextProperty, nameof(PlaintMessageBoxViewModel.Title)));
            panel.Children.Add(Bound(new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 8) }, TextBlock.TextProperty, nameof(PlaintMessageBoxViewModel.Message)));
            var button = Bound(new Button { HorizontalAlignment = HorizontalAlignment.Right }, ContentControl.ContentProperty, nameof(PlaintMessageBoxViewModel.ButtonContent));
            // DataContext is read at click time, so a new model redirects the button; with no
            // model or no command, nothing runs and CanExecute is not asked.
            button.Click += (s, e) => (DataContext as PlaintMessageBoxViewModel)?.ButtonCommand?.Execute(null);
            panel.Children.Add(button);
            Content = panel;
            // Calls through the field, so a handler assigned later still gets later changes; the
            // value passed is null when the context is cleared.
            DataContextChanged += (s, e) => onDataContextCreated?.Invoke(e.NewValue);
            // WPF raises ContentRendered after the window's content first renders.
            ContentRendered += (s, e) => OnMessageShowed?.Invoke();
        }

        /// <summary>
        /// 鼠标悬停时保持显示
        /// </summary>
        public bool Hoverable { get; set; }

        /// <summary>
        /// 关闭后保留在内存中
        /// </summary>
        public bool IsInMemory { get; set; }

        /// <summary>
        /// 窗口显示后
        /// </summary>
        public Action OnMessageShowed { get; set; }

        /// <summary>
        /// 设置了视图模型后 (设置时已有视图模型则立即调用)
        /// </summary>
        public Action<object> OnDataContextCreated
        {
            get => onDataContextCreated;
            set
            {
                onDataContextCreated = value;
                // Catches up a handler assigned after DataContext was set; with no DataContext it
                // waits for DataContextChanged.
                if (DataContext != null)
                {
                    value?.Invoke(DataContext);
                }
            }
        }

        private Action<object> onDataContextCreated;

        /// <summary>
        /// 操作失败的提示
        /// </summary>
        public static MessageBoxResult ShowError(string msg = "操作失败")
        {
            return MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "错误", MessageBoxButton.OK);
        }

        private static T Bound<T>(T element, DependencyProperty property, string path) where T : FrameworkElement
        {
            // The path is read against DataContext; a property the model lacks leaves the target
            // empty rather than throwing.
            element.SetBinding(property, new Binding(path));
            return element;
        }
    }
}
