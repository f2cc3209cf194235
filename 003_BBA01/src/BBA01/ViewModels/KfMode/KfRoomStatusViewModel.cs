/*
 * Holds the display values for one room status entry (colours, name, type, icon and a checked
 * flag) plus a reference to the KfSelectRoomViewModel passed to its constructor, which is stored
 * as is.
 */
using BN_Base.ViewModels;
using BN_Base.Commands;
using BBA01.Models;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfRoomStatusViewModel : BaseViewModel
    {
        #region public property   Background
        public string BackColor { get; set; }
        #endregion


        #region public property   StatusName
        public string StatusName { get; set; }
        #endregion

        #region public property   TypeStatus
        public string TypeStatus { get; set; }
        #endregion

        #region SelectIcon
        public string SelectIcon { get; set; }
        #endregion

        #region public property   Border
        public string BorderColor { get; set; }
        #endregion

        #region public property   IsChecked
        /// <summary>
        /// Starts as true, so each newly constructed status entry counts as checked until something
        /// sets it otherwise.
        /// </summary>
        public bool IsChecked { get; set; } = true;
        #endregion

        #region Public Property KfSelectRoomViewModel
        private KfSelectRoomViewModel _viewModel;
        public KfSelectRoomViewModel viewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The parent is stored without a null check, so a null argument leaves viewModel null.
        /// </summary>
        public KfRoomStatusViewModel(KfSelectRoomViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
        #endregion

    }
}
