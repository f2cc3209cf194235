/*
 * A five-column grid of ten digit buttons, 0 to 9 in two rows, that raises Click with the text of
 * the pressed button.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BDA01.Views
{
    /// <summary>
    /// 数字键盘: 按下的数字经 Click 交给选择房间
    /// </summary>
    public class RoomKeyPad : UniformGrid
    {
        public event Action<string> Click;

        public RoomKeyPad()
        {
            Columns = 5;
            for (int i = 0; i < 10; i++)
            {
                var key = new Button { Content = i.ToString(), Margin = new System.Windows.Thickness(2), MinWidth = 36 };
                // The digit is read back from the button's Content; with no subscriber, Click is
                // null and the press does nothing.
                key.Click += (o, e) => Click?.Invoke((string)((Button)o).Content);
                Children.Add(key);
            }
        }
    }
}
