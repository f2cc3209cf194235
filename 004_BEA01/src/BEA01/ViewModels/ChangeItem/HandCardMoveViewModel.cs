/*
 * Shows a message in the main window's DialogHost named RootDialog. HandCardMove builds its
 * content in code and binds to Message and OnClickCloseCommand, so it needs a
 * HandCardMoveViewModel as its DataContext. The view model takes the text from keyValues, and its
 * command closes the dialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;

namespace BEA01.ViewModels.ChangeItem
{
    /// <summary>
    /// 主窗口 (提示框的所有者)
    /// </summary>
    public static class ViewModelLocator
    {
        public static MainWindowLocator MainVM { get; } = new MainWindowLocator();
    }

    public class MainWindowLocator
    {
        /// <summary>
        /// This is null when there is no running WPF Application.
        /// </summary>
        public Window view => Application.Current?.MainWindow;
    }

    /// <summary>
    /// 主窗口 DialogHost 中的提示: keyValues 的 "msg" 为提示文字
    /// </summary>
    public class HandCardMoveViewModel : BaseViewModel
    {
        public HandCardMoveViewModel(DialogOpenedEventArgs args, object owner, Dictionary<string, object> keyValues)
        {
            // A missing "msg" key or a non-string value leaves Message null, so the text stays
            // empty.
            this.Message = keyValues.TryGetValue("msg", out object msg) ? msg as string : null;
            // This closes whatever dialog is open in the RootDialog host, not only this one.
            this.OnClickCloseCommand = new DelegateCommand(o => DialogHost.Close("RootDialog"));
        }

        public string Message { get; }

        public DelegateCommand OnClickCloseCommand { get; }
    }

    /// <summary>
    /// 提示的内容
    /// </summary>
    public class HandCardMove : UserControl
    {
        public HandCardMove()
        {
            var text = new TextBlock { Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap, MaxWidth = 360 };
            text.SetBinding(TextBlock.TextProperty, "Message");
            var ok = new Button { Content = "确定", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            ok.SetBinding(Button.CommandProperty, "OnClickCloseCommand");
            var panel = new StackPanel();
            panel.Children.Add(text);
            panel.Children.Add(ok);
            this.Content = panel;
        }

        /// <summary>
        /// 没有手牌时的提示
        /// </summary>
        public bool NoHandCard { get; set; }
    }
}
