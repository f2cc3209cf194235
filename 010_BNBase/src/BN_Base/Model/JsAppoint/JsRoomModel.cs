/*
 * Describes one entry of JsAppointModel.rooms, and derives from BaseViewModel.
 */
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using System.Windows;

namespace BN_Base.Model.JsAppoint
{
    public class JsRoomModel : BaseViewModel
    {
        public string roomNo
        {
            get;
            set;
        }

        public string roomId
        {
            get;
            set;
        }

        public bool isLock
        {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes the same roomNo storage, so both names always hold one value, and this
        /// setter only assigns.
        /// </summary>
        public string RoomNo
        {
            get
            {
                return this.roomNo;
            }
            set
            {
                this.roomNo = value;
            }
        }

        public JsRoomModel()
        {
        }
    }
}
