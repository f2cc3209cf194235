/*
 * Backs the make-card button of the room detail view. The command brackets its work with
 * LockCurrentTouchAsync(false) and LockCurrentTouchAsync(true) on the parent detail view model.
 * Inside, it clears the casino layout's bottom borrow, leave and option flags. In off-control mode
 * it then switches the make-card toolbar off and stops. Otherwise it sends the minute gap between
 * database time and AppInfo.S to WS_CheckInToSv.ExecuteSqlCommand and reloads the leave frame.
 * Errors are shown through Auth.ShowAlertError.
 */
using System;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Configs;
using BN_Utils.Services;
using BN_ViewModels;
using BN_WS.WS_19_OPEN_LIST_CARD;

namespace BBA01.ViewModels.RoomDetial1
{
    public class MakeCardViewModel : BaseViewModel
    {
        RoomDetail1ViewModel _vm;
        public RoomDetail1ViewModel DetailViewModel
        {
            get { return _vm; }
            set { _vm = value; }
        }

        private DelegateCommand _OnMakeCardCommand;

        public DelegateCommand OnMakeCardCommand
        {
            get { return _OnMakeCardCommand; }
            set { _OnMakeCardCommand = value; }
        }

        public MakeCardViewModel(RoomDetail1ViewModel roomViewModel)
        {
            _vm = roomViewModel;
            _OnMakeCardCommand = new DelegateCommand(async (obj) => {
                // This call sits before the try, and the finally call with true runs on every exit
                // from the try: early returns, success and exceptions.
                await DetailViewModel.lockCompatible.LockCurrentTouchAsync(false);
                try
                {
                    if (DetailViewModel.CasinoLayout != null)
                    {
                        // These three flags are cleared before the off-control check, so they are
                        // reset in both modes.
                        DetailViewModel.CasinoLayout.IsBottomBorrow = false;
                        DetailViewModel.CasinoLayout.IsBottomLeave = false;
                        DetailViewModel.CasinoLayout.IsBottomOption = false;
                    }
                    else
                    {
                        Auth.ShowAlertError("delv1v3JXYuMwsoz", "MakeCard=>LoadFrameTimeLeave=>CasinoLayout is null");
                        return;
                    }
                    // Off-control mode never reaches the server call. Both branches return, and
                    // the finally block still runs.
                    if (ApplicationConfig.IsOffControl)
                    {
                        ControlBarManager toolbar = RoomDetail1ViewModelService.UcMakeCardUi;
                        if (toolbar != null)
                        {
                            toolbar.IsOn = false;
                            // IsOn is raised by hand so that bound controls pick up the new value.
                            toolbar.NotifyPropertyChanged("IsOn");
                        }
                        else
                        {
                            Auth.ShowAlertError("delv1v3JXYuMwsoz", "()=>MakeCard==> ToolbarManager is null or catch error");
                            return;
                        }
                        return;
                    }

                    DateTime current_sv = BN_WS.WS_08_Calendar.Calendar.GetDbTime();
                    // Fractional and signed: if database time is 90 seconds past AppInfo.S,
                    // diff_minute is 1.5; if it is earlier, the value is negative.
                    double diff_minute = (current_sv - AppInfo.S).TotalMinutes;
                    WS_CheckInToSvModel model = WS_CheckInToSv.ExecuteSqlCommand(diff_minute);
                    await RoomDetail1ViewModelService.LoadFrameTimeLeave();
                }
                catch (Exception ex)
                {
                    // The full exception text, including the stack trace, goes into the alert; the
                    // finally block still runs afterwards.
                    Auth.ShowAlertError("delv1v3JXYuMwsoz", ex.ToString());
                }
                finally
                {
                    await DetailViewModel.lockCompatible.LockCurrentTouchAsync(true);
                }
            }, (e) => { return true; });
        }

        private void MakCardUi()
        {
            try
            {
                // Any exception thrown while reading IsOffControl is caught and shown as an error
                // alert.
                if (ApplicationConfig.IsOffControl)
                    return;
            }
            catch (Exception ex)
            {
                Auth.ShowAlertError("delv1v3JXYuMwsoz", ex.ToString());
            }
        }
    }
}
