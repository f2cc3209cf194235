/*
 * Panel for the room fee plans, bound to a view model that the caller supplies rather than one
 * created here.
 */
using System.Windows.Controls;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// 房费方案面板
    /// </summary>
    public partial class ChangeRoomPlanView : UserControl
    {
        public ChangeRoomPlanView(ChangeRoomPlanViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
