/*
 * Exposes one empty-room entry: the description is read from the assigned model, while checked
 * state and background color are stored values.
 */
using BBA01.Models;
using BN_Base.ViewModels;

namespace BBA01.ViewModel.RoomDetial1
{
    public partial class RoomEmptyViewModel : BaseViewModel
    {
        public RoomEmptyModel model;
        private bool _isChecked;
        /// <summary>
        /// Reads model.vals on every access, so model must be assigned before this is bound or
        /// read.
        /// </summary>
        public string RoomDesc => model.vals;

        public bool IsChecked { get => _isChecked; set => _isChecked = value; }
        private string backColor;
        public string BackColor { get => backColor; set => backColor = value; }

        public RoomEmptyViewModel()
        {

        }
    }
}
