/*
 * Group room change panel, bound to a view model the caller creates.
 */
using System.Windows.Controls;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// 团体换房面板
    /// </summary>
    public partial class MassChangeRoomView : UserControl
    {
        public MassChangeRoomView(MassChangeRoomViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
