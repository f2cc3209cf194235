/*
 * Backs the template selection view. It reads the program's room-status template setting from
 * Common.ROOM_TEMPLATE_OPTION and wraps it in a RoomMode1ViewModel whose mark shows whether index
 * 0 is the current choice. It also exposes a command that records a newly chosen index and tells
 * the view to switch template type. The view must be supplied at construction, since the command
 * handler calls back into it.
 */
using System;
using System.Windows;
using BAA00.Services;
using BN_Base.Services;
using BN_Base.Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Model;
using BN_Base.Comm;
using Newtonsoft.Json;
using BN_Utils.UI;
using System.Windows.Controls;
using SystemConfigure.ViewModels.TemplateSelect.RoomTemplate;
using SystemConfigure.Views;

namespace SystemConfigure.ViewModels.TemplateSelect
{
    public class TemplateSelectViewModel : BaseViewModel
    {
        private RoomMode1ViewModel _roomMode1;
        private DelegateCommand _onSelectRoomModeCommand;
        private TemplateSelectView _view;

        public RoomMode1ViewModel RoomMode1
        {
            get { return _roomMode1; }
            set { _roomMode1 = value; }
        }

        public DelegateCommand OnSelectRoomModeCommand
        {
            get { return _onSelectRoomModeCommand; }
            set { _onSelectRoomModeCommand = value; }
        }

        public TemplateSelectView view
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// 房态模板 (程序的设置)
        /// </summary>
        public RoomTemplateModel model { get; set; }

        RoomTemplateModel GetRoomTemplateModel()
        {
            return Common.ROOM_TEMPLATE_OPTION;
        }

        public TemplateSelectViewModel(TemplateSelectView view)
        {
            this.view = view;
            RoomMode1 = new RoomMode1ViewModel();
            RoomMode1.model = GetRoomTemplateModel();
            // Only index 0 gets the mark; for example, index 2 leaves the mark empty.
            RoomMode1.IsSelected = RoomMode1.model.index == 0 ? "√" : "";
            model = GetRoomTemplateModel();

            OnSelectRoomModeCommand = new DelegateCommand(
                (o) =>
                {
                    // The can-execute check always returns true, so the command is never disabled.
                    return true;
                },
                (d) =>
                {
                    OnSelectRoomMode(d);
                });
        }

        void OnSelectRoomMode(object d)
        {
            // A command fired without a parameter is ignored, so the index stays unchanged.
            if (d == null)
                return;

            // Convert.ToInt32 accepts a number or a numeric string, so "1" becomes 1; non-numeric
            // text throws FormatException.
            int _index = Convert.ToInt32(d);

            model.index = _index;

            // The view is told the same index just stored in the model.
            view.SelectTemplateType(_index);

        }
        void SetSelectedRoomMode(string d)
        {
            // The mark text is replaced as given, for example "√" or an empty string.
            RoomMode1.IsSelected = d;
        }

    }
}
