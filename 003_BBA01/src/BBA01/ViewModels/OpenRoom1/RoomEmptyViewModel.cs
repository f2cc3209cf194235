/*
 * Wraps one empty-room record for the open-room view. RoomDesc reads straight from the model,
 * while IsChecked and BackColor are stored here and raise property-change notifications so bound
 * views refresh. The instance also keeps the OpenRoom1ViewModel it was created with.
 */
using BBA01.Models;

namespace BBA01.ViewModels.OpenRoom1
{
    public class RoomEmptyViewModel : BN_Base.ViewModels.BaseViewModel
    {
        /// <summary>
        /// The constructor does not set this, so it must be assigned before RoomDesc is read.
        /// </summary>
        public BBA01.Models.RoomEmptyModel model;

        private bool isChecked;

        public string RoomDesc
        {
            get { return this.model.room_desc; }
        }

        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        private string backColor;

        public string BackColor
        {
            get { return this.backColor; }
            set
            {
                this.backColor = value;
                NotifyPropertyChanged(nameof(BackColor));
            }
        }

        private OpenRoom1ViewModel openRoomViewModel;

        public OpenRoom1ViewModel viewModel
        {
            get { return this.openRoomViewModel; }
            set
            {
                this.openRoomViewModel = value;
                NotifyPropertyChanged(nameof(viewModel));
            }
        }

        public RoomEmptyViewModel(OpenRoom1ViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
    }
}
