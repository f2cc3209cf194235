/*
 * Window code-behind that passes staff, room, cardList, cardUidList and leaveRoomList data to a
 * DealStaffAndRoomViewModel bound as its data context. It also scales mouse-wheel scrolling in the
 * scroll viewer, and its close button lets the view model run its close logic with the window
 * before closing it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BEA01.Models.DealStaffAndRoom;
using BEA01.ViewModels.BillOperator;
using BEA01.ViewModels.DealStaffAndRoom;

namespace BEA01.Views
{
    /// <summary>
    /// DealStaffAndRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class DealStaffAndRoomView : Window
    {
        public DealStaffAndRoomView(
            List<DealJSStaffModel> dealStaffList
            , List<DealRoomModel> dealRoomList
            , List<string> cardList
            , List<string> cardUidList
            , List<string> leaveRoomList)
        {
            InitializeComponent();

            DataContext = new DealStaffAndRoomViewModel(
                this
                , dealStaffList
                , dealRoomList
                , cardList
                , cardUidList
                , leaveRoomList);
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //鼠标滚动效果
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta / 3);
        }

        void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
            Close();
        }

        public void OnCloseWindow()
        {
            ((DealStaffAndRoomViewModel)DataContext).OnCloseWindow(this);
        }
    }
}
