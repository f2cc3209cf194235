/*
 * A room-status filter button: clicking it makes its TypeStatus the parent view model's
 * CheckStatus filter, or clears it if already selected, then reloads the room list on the current
 * page.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public partial class RoomStatusViewModel : BaseViewModel
    {
        public string TypeName { get; set; }
        public string TypeStatus { get; set; }
        /// <summary>
        /// Only IsChecked raises OnPropertyChanged, so the view sees its later changes; the other
        /// properties do not notify.
        /// </summary>
        public bool IsChecked { get { return isChecked; } set { isChecked = value; OnPropertyChanged(); } }
        private bool isChecked;
        public string BackColor { get; set; }
        public string ForeColor { get; set; }
        public DelegateCommand OnClickRoomStatusCommand { get; set; }
        public BBA01MainViewModel viewModel { get; set; }

        //点击类型
        public RoomStatusViewModel(BBA01MainViewModel viewModel)
        {
            this.viewModel = viewModel;
            OnClickRoomStatusCommand = new DelegateCommand(OnClickRoomStatus, obj => true);
        }

        public void OnClickRoomStatus(object obj)
        {
            // Clicking the already-selected status sets CheckStatus to "8" and unchecks this
            // button.
            if (viewModel.CheckStatus != TypeStatus)
            {
                viewModel.CheckStatus = TypeStatus;
                IsChecked = true;
            }
            else
            {
                viewModel.CheckStatus = "8";
                IsChecked = false;
            }
            // The list is reloaded before re-navigating to the current page index.
            viewModel.ReloadRoomList();
            viewModel.Pager.GotoPage(viewModel.Pager.PageIndex);
        }
    }
}
