/*
 * Code-behind for a window that shows consumption for a card, with optional room numbers, owned by
 * the main window when one exists. The constructor creates the view model, sets it as DataContext,
 * then passes the room arguments and this window to InitRoomInfo.
 */
using System.Windows;
using System.Windows.Controls;
using BN_Base.Utils;
using BBA01.ViewModels;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// RoomConsumeView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomConsumeView : Window
    {
        //. 构造函数 
        public RoomConsumeView( string cardNo, string kfRoomNo = null
            , string roomNo = null )
        {
            InitializeComponent();

            if ( EventButler.MainWinViewModel.View != null )
                Owner = EventButler.MainWinViewModel.View;

            RoomConsumeViewModel viewModel = new RoomConsumeViewModel();
            DataContext = viewModel;
            // When kfRoomNo is omitted, null is passed explicitly for it; cardNo, roomNo and the
            // window go through unchanged.
            if ( kfRoomNo == null )
            {
                viewModel.InitRoomInfo( cardNo, null, roomNo, this );
            }
            else
            {
                viewModel.InitRoomInfo( cardNo, kfRoomNo, roomNo, this );
            }
        }

        //. 事件処理関数：関閉窗口
        public void OnCloseFunc()
        {
            //. 関閉窗口
            this.Close();
        }
    }
}
