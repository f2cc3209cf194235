/*
 * Defines an attached Command property for WPF controls. Setting it on a Control subscribes that
 * control's MouseDoubleClick event, and each double click then runs the stored command with the
 * control's DataContext as its parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Comm.ListViewItemDoubleClick
{
    /// <summary>
    /// 作用: 設定/取得 control 是否雙點開啟
    /// 引用 css : Comm/ListViewItemDoubleClick/ControlDoubleClick.cs
    /// </summary>
    public class ControlDoubleClick : DependencyObject
    {
        /// <summary>
        /// The change callback is what wires up the double-click handler, so the value has to be
        /// set through the dependency system, as SetCommand or XAML does.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ControlDoubleClick), new PropertyMetadata(new PropertyChangedCallback(OnCommandChanged)));
        public static ICommand GetCommand(Control target)
        {
            return (ICommand)target.GetValue(CommandProperty);
        }

        public static void SetCommand(Control target, ICommand value)
        {
            target.SetValue(CommandProperty, value);
        }

        private static void OnMouseDoubleClick(object sender, object e)
        {
            var control = sender as Control;
            // The command is looked up at click time, so a replacement takes effect on the next
            // double click, and a null command is ignored.
            ICommand command = GetCommand(control);
            if (command != null)
            {
                command.Execute(control.DataContext);
            }
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Control control = d as Control;
            if (control != null)
            {
                control.MouseDoubleClick += OnMouseDoubleClick;
            }
        }
    }
}
