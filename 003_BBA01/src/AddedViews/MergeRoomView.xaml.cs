/*
 * Room merge panel that builds its view model from the room's and loads the merge list straight
 * away, with a null argument, during construction.
 */
using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// MergeRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class MergeRoomView : UserControl
    {
        public MergeRoomView(RoomDetail1ViewModel roomViewModel)
        {
            InitializeComponent();
            var viewModel = new MergeRoomViewModel(roomViewModel);
            DataContext = viewModel;
            viewModel.GetMergeRoomList(null);
        }
    }
}
