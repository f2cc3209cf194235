/*
 * Checkout panel that only binds to a view model supplied by the caller.
 */
using System.Windows.Controls;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// 离店面板
    /// </summary>
    public partial class LeaveRoomView : UserControl
    {
        public LeaveRoomView(LeaveRoomViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
