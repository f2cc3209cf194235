/*
 * Defines a message box window built in code, plus the small model and enum types used with it.
 * The text is bound to Content on whatever DialogModel is set as DataContext, and the single
 * button closes the window. MaterialViewController gives access to the application's main window
 * as an owner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BNManagerProject.Views
{
    public enum BtnOkenable
    {
        CloseAppentable
    }

    public enum MessageType
    {
        ERROR
    }

    /// <summary>
    /// 消息框的内容
    /// </summary>
    public class DialogModel
    {
        public string Content { get; set; }

        public BtnOkenable BtnOkenable { get; set; }

        public MessageType ShowType { get; set; }
    }

    /// <summary>
    /// 窗口的所有者: 程序的主窗口
    /// </summary>
    public class MaterialViewController
    {
        public static MaterialViewController Instance { get; } = new MaterialViewController();

        /// <summary>
        /// Read on each access, so it always reflects the current Application.MainWindow.
        /// </summary>
        public Window Owner => Application.Current.MainWindow;
    }

    /// <summary>
    /// 消息框 (DialogModel 的 Content), 关闭按钮
    /// </summary>
    public class BNWizardMessageBox : Window
    {
        public BNWizardMessageBox()
        {
            this.Title = "提示";
            this.Width = 320;
            // The width is fixed at 320 and the height grows with the text.
            this.SizeToContent = SizeToContent.Height;
            this.ResizeMode = ResizeMode.NoResize;
            this.ShowInTaskbar = false;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var text = new TextBlock { Margin = new Thickness(0, 0, 0, 15), TextWrapping = TextWrapping.Wrap };
            // The binding resolves against DataContext, not the window's own Content property;
            // with no DataContext set, the text stays empty.
            text.SetBinding(TextBlock.TextProperty, new Binding("Content"));
            // IsCancel and IsDefault let Esc and Enter activate the button as well.
            var close = new Button { Content = "关闭", IsCancel = true, IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right };
            close.Click += (s, e) => this.Close();
            this.Content = new StackPanel { Margin = new Thickness(20), Children = { text, close } };
        }
    }
}
