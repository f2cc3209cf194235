/*
 * Backs the room-leave panel. It builds a bindable list of leave cards from RoomLeaveProxy.mList
 * and provides a click command that sends the parent room view model's chosen leave time and
 * current clock minute to RoomLeaveModifyWs.D. After that call the command always clears
 * off-control and disables the casino layout. Only on success does it also reset LeaveAt and
 * reload the leave frame. All state it acts on belongs to the RoomDetail1ViewModel given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BEA01;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Configs;
using BN_Utils.Services;
using BN_ViewModels;
using BN_WS.WS_04_WorkingTime_V2;
using BN_WS.WS_08_Calendar;
using MaterialDesignThemes.Wpf;

namespace BBA01.ViewModels.RoomDetial1
{
    public class LeaveRoomViewModel : BaseViewModel
    {
        private ObservableCollection<RoomLeaveCardViewModel> _SourceLeaveCard;
        public ObservableCollection<RoomLeaveCardViewModel> SourceLeaveCard
        {
            get { return _SourceLeaveCard; }
            set { _SourceLeaveCard = value; }
        }

        /// <summary>
        /// Starts true, and nothing in this class changes it or reads it.
        /// </summary>
        private bool _IsEnableClick = true;

        public bool IsEnableClick
        {
            get { return _IsEnableClick; }
            set { _IsEnableClick = value; }
        }


        RoomDetail1ViewModel _roomViewModel;
        public RoomDetail1ViewModel roomViewModel
        {
            get { return _roomViewModel; }
            set { _roomViewModel = value; }
        }

        private DelegateCommand _OnClickButtonCommand;

        public DelegateCommand OnClickButtonCommand
        {
            get { return _OnClickButtonCommand; }
            set { _OnClickButtonCommand = value; }
        }
        public LeaveRoomViewModel(RoomDetail1ViewModel roomViewModel)
        {
            _roomViewModel = roomViewModel;
            // The guards run in this order because each one dereferences the object the previous
            // guard checked. Only the missing-clock chain raises an alert.
            _OnClickButtonCommand = new DelegateCommand(async (e) => {
                // With no leave time selected the click ends quietly, with no alert and no server
                // call.
                if (_roomViewModel.LeaveAt == null)
                {

                    return;
                }
                if (_roomViewModel.CasinoLayout == null)
                {
                    Auth.ShowAlertError("delv1v3JXYuMwsoz", "()=>LoadFrameList CasinoLayout is null or catch error");
                    return;
                }
                if (_roomViewModel.CasinoLayout.RoomInfoViewModel == null)
                {
                    Auth.ShowAlertError("delv1v3JXYuMwsoz", "()=>LoadFrameList CasinoLayout.RoomInfoViewModel is null or catch error");
                    return;
                }
                if (_roomViewModel.CasinoLayout.RoomInfoViewModel.Clock == null)
                {
                    Auth.ShowAlertError("delv1v3JXYuMwsoz", "()=>LoadFrameList CasinoLayout.RoomInfoViewModel.Clock is null or catch error");
                    return;
                }

                var leave_at_clear = _roomViewModel.LeaveAt;
                var clock_minute_clear = _roomViewModel.CasinoLayout.RoomInfoViewModel.Clock.minute;
                // On a false result LeaveAt is left as it is, so the selection survives; the
                // layout is still disabled and an error is shown.
                if (!(await RoomLeaveModifyWs.D(clock_minute_clear, leave_at_clear)))
                {
                    ApplicationConfig.ClearOffControl();
                    _roomViewModel.CasinoLayout.EnableDisable = false;
                    Auth.ShowAlertError("agNw4Bdb9SNpKla", AlertConfig.OnError);
                    return;
                }

                ApplicationConfig.ClearOffControl();
                // LeaveAt is cleared before LoadFrameTimeLeave runs, so the reload sees no pending
                // leave time.
                _roomViewModel.LeaveAt = null;
                _roomViewModel.CasinoLayout.EnableDisable = false;
                _roomViewModel.LoadFrameTimeLeave();

            }, e=>true);
        }

        /// <summary>
        /// Each entry gets its position in mList as its index, and then a parameterless card is put
        /// at the front. With two entries the result is [blank, (name0, 0), (name1, 1)], so each
        /// card's index is one less than its position in SourceLeaveCard.
        /// </summary>
        public void InitRoomLeaveCard()
        {
            List<RoomLeaveCardViewModel> _listLC = new List<RoomLeaveCardViewModel>();
            int index = 0;
            foreach (var item in RoomLeaveProxy.mList)
            {
                RoomLeaveCardViewModel tmpCard = new RoomLeaveCardViewModel(item.name, index);
                _listLC.Add(tmpCard);
                index++;
            }
            _listLC.Insert(0, new RoomLeaveCardViewModel());
            // The whole collection is replaced rather than edited in place.
            SourceLeaveCard = new ObservableCollection<RoomLeaveCardViewModel>(_listLC);
        }


    }
}
