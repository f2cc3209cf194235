/*
 * A user control bound to a RestChangeRoomViewModel that is built from the given
 * RoomDetail1ViewModel. The constructor calls InitEmptyRoomList right after binding. The return
 * button switches RestRoomMainView back to tpePnl1, and GetInputFocus makes the txtHandCard text
 * box editable and gives it keyboard focus.
 */
using BBA01.ViewModels.RoomDetial1;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BBA01.Views
{
    /// <summary>
    /// RestChangeRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class RestChangeRoomView : UserControl
    {
        // 构造函数
        public RestChangeRoomView(RoomDetail1ViewModel roomViewModel)
        {
            this.InitializeComponent();
            var viewModel = new RestChangeRoomViewModel(roomViewModel);
            this.DataContext = viewModel;
            // The list is loaded after DataContext is assigned, so the control's bindings are
            // already attached to this view model when InitEmptyRoomList runs.
            viewModel.InitEmptyRoomList();
        }

        // 返回(点击Enter和Escape时)
        private void BtnReturn_Click(dynamic e, RoutedEventArgs m)
        {
            // This is the same panel switch the sibling views use: tpePnl1 is shown and tpePnl2 to
            // tpePnl10 are hidden.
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

        // 设置焦点（输入焦点：Keyboard）
        public void GetInputFocus()
        {
            // 光标游标，焦点提示框
            this.txtHandCard.IsReadOnly = false;

            // 采用当前应用设置
            this.Focusable = true;

            // 设置“手动输入卡号文本框”的焦点
            Keyboard.Focus(this.txtHandCard);
        }
    }
}
