using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfSelectRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class KfSelectRoomView : Window
    {
        public KfSelectRoomView(List<RoomModel> roomList, bool isSingle)
        {
            InitializeComponent();
            new KfSelectRoomViewModel(this, roomList, isSingle);
        }
    }
}
