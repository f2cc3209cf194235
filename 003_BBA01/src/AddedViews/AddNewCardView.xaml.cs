/*
 * A panel for adding cards to a room. It builds its own view model from the room's, and only while
 * it is loaded are hand-card and staff-card reads routed to that view model.
 */
using System.Windows.Controls;
using BBA01.ViewModels.RoomDetial1;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;

namespace BBA01.Views
{
    /// <summary>
    /// 补卡面板: 读到的手牌 / 员工卡交给 AddNewCardViewModel
    /// </summary>
    public partial class AddNewCardView : UserControl
    {
        public AddNewCardView(RoomDetail1ViewModel roomViewModel)
        {
            InitializeComponent();
            var viewModel = new AddNewCardViewModel(roomViewModel);
            DataContext = viewModel;
            // Reading starts on Loaded rather than in the constructor, so a panel that is created
            // but never shown does not take over the readers.
            Loaded += (s, e) =>
            {
                roomViewModel.OpenCardPanel(viewModel);
                ActDllHandler.SetReadMode(viewModel);
                StaffCardHandler.SetReadMode(viewModel);
            };
            Unloaded += (s, e) =>
            {
                viewModel.StopReadingCardMode();
                // The hand-card reader is stopped only if this view model still owns it, which
                // leaves a reader set by another view running; the staff-card reader is always
                // stopped.
                if (ActDllHandler.Execute == viewModel)
                    ActDllHandler.StopReadMode();
                StaffCardHandler.StopReadMode();
            };
        }
    }
}
