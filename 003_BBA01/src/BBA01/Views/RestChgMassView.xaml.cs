/*
 * A user control that binds directly to the given RoomDetail1ViewModel without wrapping it in a
 * separate view model. The confirm handler and the cancel handler each switch RestRoomMainView
 * back to tpePnl1 and hide tpePnl2 through tpePnl10, and neither handler touches the view model.
 * Key presses in txtHandCard send Escape to the cancel handler and Enter to the confirm handler.
 * GetInputFocus makes that text box editable and moves keyboard focus to it.
 */
using BBA01.ViewModels.RoomDetial1;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BBA01.Views
{
    /// <summary>
    /// RestChgMassView.xaml 的交互逻辑
    /// </summary>
    public partial class RestChgMassView : UserControl
    {
        // 构造函数
        public RestChgMassView(RoomDetail1ViewModel roomViewModel)
        {
            this.InitializeComponent();
            // Bindings here act on the caller's own RoomDetail1ViewModel instance, so edits made
            // in this control are seen by whoever passed that instance in.
            this.DataContext = roomViewModel;
        }

        // 确认修改取消时间
        private void BtnConfirm_Click(dynamic e, RoutedEventArgs m)
        {
            // 切换显示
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

        // 点击Enter和Escape时触发（取消修改）
        private void BtnCancel_Click(dynamic e, RoutedEventArgs m)
        {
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

        // 在文本框中按键时触发
        private void TxtHandCard_KeyDown(dynamic e, KeyEventArgs m)
        {
            // The handlers are called directly with null arguments; this works because neither
            // handler reads its sender or event args.
            if (m.Key == Key.Escape)
                this.BtnCancel_Click(null, null);
            // The two checks are separate ifs, but a key press has only one Key, so at most one
            // handler runs per press and every other key does nothing.
            if (m.Key == Key.Enter)
                this.BtnConfirm_Click(null, null);
        }

        // 设置焦点（输入焦点：Keyboard）
        public void GetInputFocus()
        {
            // 允许在卡号文本框中输入
            this.txtHandCard.IsReadOnly = false;

            // 允许本控件获得焦点
            this.Focusable = true;

            // 把键盘焦点交给卡号文本框
            Keyboard.Focus(this.txtHandCard);
        }
    }
}
