/*
 * Holds display state for one card in the room detail view: hand number and id, background colour,
 * a rest-mode value and two flags. Each setter stores its value, then raises a property-change
 * notification so bindings refresh, and no setter checks or converts its input.
 */
namespace BBA01.ViewModels.RoomDetial1
{
    public partial class RoomLeaveCardViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private string handNo;

        public string HandNo
        {
            get { return this.handNo; }
            set
            {
                this.handNo = value;
                NotifyPropertyChanged(nameof(HandNo));
            }
        }

        private string handId;

        public string HandId
        {
            get { return this.handId; }
            set
            {
                this.handId = value;
                NotifyPropertyChanged(nameof(HandId));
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

        /// <summary>
        /// Kept as a string rather than a bool, so bindings receive whatever text the caller
        /// assigns.
        /// </summary>
        private string isRestMode;

        public string IsRestMode
        {
            get { return this.isRestMode; }
            set
            {
                this.isRestMode = value;
                NotifyPropertyChanged(nameof(IsRestMode));
            }
        }

        /// <summary>
        /// Starts true, as isChecked does, so a new card reads as consumed and checked until a
        /// caller clears these flags.
        /// </summary>
        private bool isConsumered = true;

        public bool IsConsumered
        {
            get { return this.isConsumered; }
            set
            {
                this.isConsumered = value;
                NotifyPropertyChanged(nameof(IsConsumered));
            }
        }

        private bool isChecked = true;

        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }
    }
}
