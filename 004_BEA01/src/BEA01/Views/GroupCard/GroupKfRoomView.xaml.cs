/*
 * Builds a grouping dialog whose constructor walks the given rooms once, filling RoomUids and
 * RoomIds side by side, and then sets a GroupKfRoomViewModel as the data context with the window
 * and the rooms. Ctrl+W, the close button and the public OnCloseWindow each close the window and
 * then hide the Gaussian blur on ShowDialogBackEffect.
 */
using BEA01.Models.GroupCards;
using BEA01.ViewModels.GroupKfRoom;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// GroupKfRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class GroupKfRoomView : Window
    {
        /// <summary>
        /// 组卡房间Uid
        /// </summary>
        public List<string> RoomUids
        {
            get;
            set;
        }

        /// <summary>
        /// 组卡窗口房间Id列表
        /// </summary>
        public List<string> RoomIds
        {
            get;
            set;
        }

        /// <summary>
        /// 组卡窗口
        /// </summary>
        /// <param name="rooms"></param>
        public GroupKfRoomView(List<RoomModel> rooms)
        {
            InitializeComponent();
            
            RoomUids = new List<string>();
            RoomIds = new List<string>();

            // Both lists are filled in the same pass, so index i in RoomUids and in RoomIds refers
            // to the same room; a null rooms throws and an empty one leaves both lists empty.
            for (int i = 0; i < rooms.Count; i++)
            {
                RoomUids.Add(rooms[i].RoomUid);
                RoomIds.Add(rooms[i].RoomId);
            }
            // Assigned after both lists are complete, so they are filled when the view model is
            // constructed.
            this.DataContext = new GroupKfRoomViewModel(this, rooms);
        }
        /// <summary>
        /// CTRL + W 键 退出窗口
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void Window_KeyUp(object d, KeyEventArgs e)
        {
            // Any modifier combination that includes Ctrl, together with W, closes the window and
            // removes the blur.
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
        /// 拒绝组卡请求,关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            // 关闭窗口
            this.Close();
            // 关闭UI界面
            ShowDialogBackEffect.Instance.hideGaussianBlur();
        }
        /// <summary>
        /// 拒绝组卡请求,关闭窗口
        /// </summary>
        private void btn_Close_Click(object d, RoutedEventArgs e)
        {
            OnCloseWindow();
        }
    }
}
