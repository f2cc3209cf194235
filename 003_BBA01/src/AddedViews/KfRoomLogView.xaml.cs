/*
 * Window showing a room's log; its view model is built from this window, the room id and the room
 * uid.
 */
using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfRoomLogView.xaml 的交互逻辑
    /// </summary>
    public partial class KfRoomLogView : Window
    {
        public KfRoomLogView(string roomId, string roomUid)
        {
            InitializeComponent();
            DataContext = new KfRoomLogViewModel(this, roomId, roomUid);
        }
    }
}
