/*
 * Window shown when a room change finishes; its view model is built from this window and the room
 * model, and is neither stored nor set as DataContext here.
 */
using System.Windows;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 换房完成: 为住客制作房卡
    /// </summary>
    public partial class KfChgRoomFinishView : Window
    {
        public KfChgRoomFinishView(KfDRoomModel model)
        {
            InitializeComponent();
            new KfChgRoomFinishViewModel(this, model);
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
