/*
 * Builds a grouping dialog from a list of rooms: the constructor copies each room's RoomId into
 * cardList, creates empty cardInfoList and leaveRoomList, then sets a GroupCardViewModel as the
 * data context, passing it the window itself and the same rooms. Every close path calls Close and
 * then hides the Gaussian blur on ShowDialogBackEffect. These paths are Ctrl+W, the close button,
 * and the public OnCloseWindow that other code can call. The mouse wheel scrolls the scrollViewer
 * one line per event and stops at either end.
 */
using BEA01.Models.GroupCards;
using BEA01.ViewModels.GroupCards;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;

namespace BEA01.Views
{
    /// <summary>
    /// GroupCardView.xaml 的交互逻辑
    /// </summary>
    public partial class GroupCardView : Window
    {
        /// <summary>
        /// 房间号列表
        /// </summary>
        public List<string> cardList
        {
            get;
            set;
        }

        /// <summary>
        /// 房间信息列表
        /// </summary>
        public List<CardModel> cardInfoList
        {
            get;
            set;
        }

        /// <summary>
        /// 不同意组卡列表
        /// </summary>
        public List<string> leaveRoomList
        {
            get;
            set;
        }

        /// <summary>
        /// 组卡主界面窗口
        /// 打开"组别卡窗口"事先向房间信息列表中房间所在终端发送组卡请求，
        /// 消息解析处理模块收到房间信息后，消息发送成功后打开此窗口
        /// </summary>
        /// <param name="roomList">包含房间号码列表</param>
        public GroupCardView(List<RoomModel> roomList)
        {
            InitializeComponent();

            // All three lists exist before the view model is created, so none of them is null when
            // it is constructed; cardInfoList and leaveRoomList start empty.
            cardList = new List<string>();
            cardInfoList = new List<CardModel>();
            leaveRoomList = new List<string>();

            // Copies each RoomId in input order, so rooms with IDs A and B give cardList [A, B]; a
            // null roomList throws here and an empty one leaves cardList empty.
            for (int i = 0; i < roomList.Count; i++)
            {
                cardList.Add(roomList[i].RoomId);
            }
            
            // Assigned after the loop, so cardList is already filled when the view model is
            // constructed.
            this.DataContext = new GroupCardViewModel(this, roomList);
        }
        /// <summary>
        /// CTRL + W 键 退出窗口
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void Window_KeyUp(object d, KeyEventArgs e)
        {
            // Modifiers is a flag set, and masking with Control accepts any combination that
            // includes Ctrl, so Ctrl+Shift+W also closes the window.
            if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
            {
                if (e.Key == Key.W)
                {
                    this.Close();

                    ShowDialogBackEffect.Instance.hideGaussianBlur();
                }
            }
        }
        /// <summary>
        /// 鼠标滚轮调整组卡房间区域
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void ScrollViewer_MouseWheel(object d, MouseWheelEventArgs e)
        {
            // Positive Delta means wheel up and negative means down, while zero does nothing; each
            // event moves one line whatever the Delta size, and each offset check skips the call
            // at the top or bottom.
            if (e.Delta > 0)
            {
                if (scrollViewer.VerticalOffset == 0)
                    return;
                scrollViewer.LineUp();
            }
            else if (e.Delta < 0)
            {
                if (scrollViewer.VerticalOffset == scrollViewer.ScrollableHeight)
                    return;
                scrollViewer.LineDown();
            }
        }
        /// <summary>
        /// 取消组卡，关闭窗口，释放界面所有对象
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object d, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        /// <summary>
        /// 组卡窗口关闭时候关闭界面所有组件
        /// 发生啥时候，点击组卡界面关闭按钮，CTRL+W键时候，拒绝组卡请求时候
        /// </summary>
        public void OnCloseWindow()
        {
            // 关闭窗口
            this.Close();
            // 关闭UI界面
            ShowDialogBackEffect.Instance.hideGaussianBlur();
        }

    }
}
