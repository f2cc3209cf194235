/*
 * A user control whose DataContext is a RestAddTimeViewModel built from the RoomDetail1ViewModel
 * it is given. Pressing Enter or Escape returns to the first panel: tpePnl1 on RestRoomMainView is
 * shown and tpePnl2 through tpePnl10 are hidden.
 */
using BBA01.ViewModels.RoomDetial1;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BBA01.Views
{
    /// <summary>
    /// RestAddTimeView.xaml 的交互逻辑
    /// </summary>
    public partial class RestAddTimeView : UserControl
    {
        // 构造函数
        public RestAddTimeView(RoomDetail1ViewModel roomViewModel)
        {
            this.InitializeComponent();
            this.DataContext = new BBA01.ViewModels.RestAddTimeViewModel(roomViewModel);
        }

        // 返回(点击Enter和Escape时)
        private void OnReturnKeyDown(dynamic e, KeyEventArgs m)
        {
            // Any other key returns early, so ordinary typing leaves the panels as they are.
            if (m.Key != Key.Enter && m.Key != Key.Escape)
            {
                return;
            }
            // Showing tpePnl1 and hiding the other nine leaves tpePnl1 as the only visible panel
            // of these ten, whichever panel was open before.
            RestRoomMainView.tpePnl1.Visibility = Visibility.Visible;
            RestRoomMainView.tpePnl2.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl3.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl4.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl5.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl6.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl7.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl8.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl9.Visibility = Visibility.Hidden;
            RestRoomMainView.tpePnl10.Visibility = Visibility.Hidden;
        }
    }
}
