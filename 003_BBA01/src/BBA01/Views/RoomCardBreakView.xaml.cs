/*
 * Code-behind for a user control that shows card-break data for a room.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BBA01.ViewModels;
using BBA01.ViewModels.RoomDetial1;
using BN_Base.Utils;

namespace BBA01.Views
{
    /// <summary>
    /// RoomCardBreakView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomCardBreakView : UserControl
    {
        //. 构造函数
        public RoomCardBreakView( RoomDetail1ViewModel roomViewModel )
        {
            InitializeComponent();
            // The room detail view model from the caller is wrapped in a new card-break view
            // model, so this control shares that room's state.
            DataContext = new RoomCardBreakViewModel( roomViewModel );
        }

        //. リストのスクロール処理
        private void scrollViewerNotice_PreviewMouseWheel( object sender, MouseWheelEventArgs e )
        {
            //. 一応前回のスクロールをリリース
            if( MouseWheelDispatcher.hasMouseWheel )
                MouseWheelDispatcher.DipatchMouseWheel( sender, e );
            // Any pending wheel handling is dispatched first, then a new one begins aimed at
            // scrollViewerRoom.
            MouseWheelDispatcher.Begin( sender, e, scrollViewerRoom );
            // Marking the event handled stops the default wheel scrolling of the element that
            // raised it.
            e.Handled = true;
        }

    }
}
