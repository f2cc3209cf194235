/*
 * Holds the display settings for one room-status template option: the template model, size and
 * font-size values, and a selection mark string. TemplateSelectViewModel sets this mark to "√"
 * when the model's index is 0 and to empty otherwise.
 */
using BAA00.Services;
using BN_Base.Services;
using BN_Base.Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Model;
using Newtonsoft.Json;
using BN_Utils.UI;
using System.Windows.Controls;

namespace SystemConfigure.ViewModels.TemplateSelect.RoomTemplate 
{
    public class RoomMode1ViewModel : BaseViewModel
    {
        private RoomTemplateModel _model; 
        private string _isSelected;
        
        public RoomTemplateModel model
        { 
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// Dimensions and per-field font sizes are unsigned, so no value below zero can be stored.
        /// </summary>
        public uint Height { get; set; }
        public uint Width { get; set; }
        public uint RoomNoFontSize { get; set; }
        public uint RoomNameFontSize { get; set; }
        public uint OpenTimeFontSize { get; set; }
        public uint LeftTimeFontSize { get; set; }
        public uint GroupFontSize { get; set; }
        public uint StaffFontSize { get; set; }
        public uint HandCardFontSize { get; set; }
        public uint MoneyFontSize { get; set; }
        public uint NeedStaffFontSize { get; set; }
        public uint FloorFontSize { get; set; }
        /// <summary>
        /// This is display text, not a bool: "√" marks the option as chosen, and the setter only
        /// stores the value.
        /// </summary>
        public string IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
    }
}
