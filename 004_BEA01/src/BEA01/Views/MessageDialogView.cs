/*
 * Builds message and confirm windows in code, plus a ContentControl that shows a Window as a modal
 * dialog when IsDialogOpen is set to true. The message window takes its title and text from a
 * MessageDialogViewModel, and its single OK button closes it with DialogResult true. DialogViewer
 * passes the dialog result to DialogClosing as MaterialDesign DialogClosingEventArgs and then
 * clears all handlers, so each subscription serves only one opening. The remaining types carry the
 * data passed on when an e-voucher is chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BN_Base.ViewModels;

namespace BEA01.Views
{
    /// <summary>
    /// 提示对话框 (DialogViewer 中显示)
    /// </summary>
    public class MessageDialogView : Window
    {
        /// <summary>
        /// The default window shows an empty message titled 提示 with Info buttons.
        /// </summary>
        public MessageDialogView() : this(new MessageDialogViewModel("提示", string.Empty, null, new MessageDialogButtonsType(MessageDialogButtonsEnum.Info)))
        {
        }

        public MessageDialogView(MessageDialogViewModel viewModel)
        {
            this.DataContext = viewModel;
            this.Title = viewModel.Title;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var ok = new Button { Content = "确定", IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            // Setting DialogResult closes the window and makes ShowDialog return true; closing it
            // any other way returns false.
            ok.Click += (s, e) => this.DialogResult = true;
            var panel = new StackPanel { MinWidth = 240 };
            panel.Children.Add(new TextBlock { Text = viewModel.Message, Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(ok);
            this.Content = panel;
        }
    }

    /// <summary>
    /// 窗口内的对话框: IsDialogOpen 为 true 时以对话框显示 DialogContent, 关闭时 DialogClosing
    /// </summary>
    public class DialogViewer : ContentControl
    {
        public object DialogContent { get; set; }

        public event MaterialDesignThemes.Wpf.DialogClosingEventHandler DialogClosing;

        public bool IsDialogOpen
        {
            get => this.isDialogOpen;
            set
            {
                // The flag is stored even when DialogContent is not a Window, so true stays set
                // for non-window content.
                this.isDialogOpen = value;
                if (value && this.DialogContent is Window window)
                {
                    window.Owner = Window.GetWindow(this);
                    bool? result = window.ShowDialog();
                    // The flag is reset before DialogClosing fires, so handlers see the viewer as
                    // closed.
                    this.isDialogOpen = false;
                    this.DialogClosing?.Invoke(this, new MaterialDesignThemes.Wpf.DialogClosingEventArgs(result));
                    // Clearing the event means a handler added for one opening never runs for the
                    // next one.
                    this.DialogClosing = null;
                }
            }
        }

        private bool isDialogOpen;
    }

    /// <summary>
    /// 确认提示窗口的内容
    /// </summary>
    public class WindowConfirmMessageVM : MessageDialogViewModel
    {
        public WindowConfirmMessageVM(string title, string message, MessageDialogButtonsEnum buttons)
            : base(title, message, null, new MessageDialogButtonsType(buttons))
        {
        }
    }

    /// <summary>
    /// 确认提示窗口
    /// </summary>
    public class WindowConfirmMessageView : MessageDialogView
    {
        public WindowConfirmMessageView(WindowConfirmMessageVM viewModel) : base(viewModel)
        {
        }
    }

    /// <summary>
    /// 接收选中的电子券
    /// </summary>
    public interface IPledgeReceiver
    {
        void Receive(PledgeInputControl pledge);
    }

    /// <summary>
    /// 选中的电子券 (交给电子券列表的选择处理)
    /// </summary>
    public class PledgeInputControl
    {
        public string pledgeTitle { get; set; }
        public string receiveContext { get; set; }
        public System.Collections.Generic.Dictionary<string, object> motionData { get; set; }
        public System.Collections.Generic.Dictionary<string, object> formQueryFields { get; set; }
        public int pledgeType { get; set; }
        public int typeIndex { get; set; }
        public string rowIndex { get; set; }
        public object thisControl { get; set; }
        public string path { get; set; }
    }
}
