/*
 * A code-built wait window with wrapping description text and a cancel button. The name passed in
 * becomes the window's Name.
 */
using System.Windows;
using System.Windows.Controls;

namespace BEA01.Views
{
    /// <summary>
    /// 等待框: 说明文字与取消按钮
    /// </summary>
    public class UiLoading : Window
    {
        public UiLoading(string name)
        {
            this.Name = name;
            // Width is fixed at 320, while the height follows the content.
            this.Width = 320;
            this.SizeToContent = SizeToContent.Height;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Description = new TextBlock { Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap };
            this.ButtonCancel = new Button { Content = "取消", Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            // Cancel only closes the window; any work it waits for is not stopped here.
            this.ButtonCancel.Click += (s, e) => this.Close();
            var panel = new StackPanel();
            panel.Children.Add(this.Description);
            panel.Children.Add(this.ButtonCancel);
            this.Content = panel;
        }

        public TextBlock Description { get; }
        public Button ButtonCancel { get; }

        /// <summary>
        /// 不可由用户关闭
        /// </summary>
        public bool IsPassive { get; set; }
    }
}
