/*
 * Room selection window for check-in; its view model receives the room list and the isSingle flag,
 * and is not set as DataContext here.
 */
using System.Collections.Generic;
using System.Windows;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 入住选房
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
