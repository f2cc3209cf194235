/*
 * Builds in code a small modal window that edits a playback text and a repeat count. The
 * subclasses differ only in the title they pass to the base constructor. Callers set the two
 * properties before ShowDialog and read them back afterwards.
 */
using System.Windows;
using System.Windows.Controls;

namespace SysConfigInfoUtils.StaffVoice {
    /// <summary>
    /// 播报内容的设定窗口: 播报文本与次数
    /// </summary>
    public class ShowSetWindow : Window {
        /// <summary>
        /// These private text boxes back the public properties, so values can be set before the
        /// window is shown and read after it closes.
        /// </summary>
        private readonly TextBox text = new TextBox { MinWidth = 260 };
        private readonly TextBox count = new TextBox { MinWidth = 60, Margin = new Thickness(0, 8, 0, 0) };

        public string EditPlayText {
            get => text.Text;
            // Null is stored as an empty string.
            set => text.Text = value ?? string.Empty;
        }

        public uint EditPlayCount {
            // Empty, negative or non-numeric input reads as 0; for example "abc" gives 0 and "-3"
            // gives 0.
            get => uint.TryParse(count.Text, out uint n) ? n : 0;
            set => count.Text = value.ToString();
        }

        public ShowSetWindow(string title) {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // IsDefault lets the Enter key press this button.
            var ok = new Button { Content = "确定", IsDefault = true, Margin = new Thickness(0, 8, 0, 0) };
            // Setting DialogResult closes the window and makes ShowDialog return true; closing it
            // any other way returns false.
            ok.Click += (s, e) => DialogResult = true;
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = "播报文本" });
            panel.Children.Add(text);
            panel.Children.Add(new TextBlock { Text = "播报次数", Margin = new Thickness(0, 8, 0, 0) });
            panel.Children.Add(count);
            panel.Children.Add(ok);
            Content = panel;
        }
    }

    public class StaffNoShowSetWindow : ShowSetWindow { public StaffNoShowSetWindow() : base("工号") { } }

    public class RoomNoShowSetWindow : ShowSetWindow { public RoomNoShowSetWindow() : base("房间号") { } }

    public class ServerShowSetWindow : ShowSetWindow { public ServerShowSetWindow() : base("服务") { } }

    public class ItemNameShowSetWindow : ShowSetWindow { public ItemNameShowSetWindow() : base("项目名称") { } }

    public class ItemCountShowSetWindow : ShowSetWindow { public ItemCountShowSetWindow() : base("项目数量") { } }

    public class ItemUnitShowSetWindow : ShowSetWindow { public ItemUnitShowSetWindow() : base("项目单位") { } }

    public class CallItemNameShowSetWindow : ShowSetWindow { public CallItemNameShowSetWindow() : base("呼叫项目") { } }
}
