/*
 * Represents one room in a list held by a RoomCardBreakViewModel and makes that list behave as a
 * single choice. It exposes the room name, a background colour string and a checked flag. Its
 * command walks the parent's SourceRoom list so that at most one room stays checked.
 */
using BBA01.Models;
using BN_Base;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using System;
using System.Windows;

namespace BBA01.ViewModels.RoomDetial1
{
    public class BreakRoomViewModel : BaseViewModel
    {
        private RoomModel _Model;
        /// <summary>
        /// 房间
        /// </summary>
        public RoomModel model
        {
            get { return _Model; }
            set { _Model = value; }
        }

        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomDesc
        {
            // Reads through to model.name on every get, so it throws if model is null.
            get { return model.name; }
        }
        string _BackColor;
        /// <summary>
        /// 房间名称背景
        /// </summary>
        public string BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }

        /// <summary>
        /// Starts checked, so every room reads as checked until one is selected.
        /// </summary>
        bool _IsChecked = true;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; }
        }

        DelegateCommand _OnSelectRoomCommand;
        public DelegateCommand OnSelectRoomCommand
        {
            get { return _OnSelectRoomCommand; }
            set { _OnSelectRoomCommand = value; }
        }

        RoomCardBreakViewModel _viewModel;
        private RoomCardBreakViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public BreakRoomViewModel(RoomCardBreakViewModel viewModel, RoomModel model)
        {
            this.viewModel = viewModel;
            this.model = model;
            // The command can always execute.
            this.OnSelectRoomCommand = new DelegateCommand(new Action<object>(OnSelectRoom), o => true);

        }

        private void OnSelectRoom(object e)
        {
            //单选目标房间
            foreach (var room in viewModel.SourceRoom)
            {
                // Clicking this room flips its state and unchecks all the others. For example,
                // clicking an already checked room leaves no room checked.
                room.IsChecked = room == this && !room.IsChecked;
                // The IsChecked setter raises no notification, so each room announces the change
                // here.
                room.OnPropertyChanged(nameof(IsChecked));
            }
        }
    }
}
