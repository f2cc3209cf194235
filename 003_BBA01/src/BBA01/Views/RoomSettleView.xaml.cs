/*
 * Code-behind for a settlement window, owned by the main window when one exists. Its view model is
 * created, set as DataContext, then handed this window with the room number and the optional uid,
 * mode and card number.
 */
using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels;
using BBA01.ViewModels.RoomDetial1;
using BN_Base.Utils;
using BN_Base.ViewModels;

namespace BBA01.Views
{
    /// <summary>
    /// RoomSettleView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomSettleView : Window
    {
        //. コンストラク
        public RoomSettleView( string roomNo, string roomUid = null, int mode = 0, string cardNo = null )
        {
            InitializeComponent();

            if ( EventButler.MainWinViewModel.View != null )
                Owner = EventButler.MainWinViewModel.View;

            RoomSettleViewModel viewModel = new RoomSettleViewModel();
            DataContext = viewModel;
            // When the optional arguments are left out, roomUid and cardNo reach InitRoomInfo as
            // null and mode as 0.
            viewModel.InitRoomInfo( this, roomNo, roomUid, mode, cardNo );
        }

        //. 事件処理関数：
        public void OnCloseFunc()
        {
            //. 关闭窗口
            this.Close();
        }
    }
}
