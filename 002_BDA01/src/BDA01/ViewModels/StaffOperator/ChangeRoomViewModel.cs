/*
 * Drives a dialog that moves a room from its old number to a new one. The submit command rejects a
 * missing new number or one equal to the old, then calls UpdateChangeRoom synchronously and, on
 * failure, shows the message code the service returns. On success it shows ML0075, waits half a
 * second, refreshes the explorer, passes the new number to the owning StaffOperatorView and closes
 * the dialog. The BBA01 service is created lazily on first use unless one is set before that.
 */
using System;

using BN_Base.Commands;
using BN_Base.Payload;

using Utility.Tool.Controls.Receiver;

using BDA01.Views;
using BDA01.IServices;
using BBA01.IServices;
using System.Threading;

namespace BDA01.ViewModels.StaffOperator
{
    public class ChangeRoomViewModel : BN_Base.ViewModels.BaseViewModel
    {
        #region property

        /// <summary>
        /// OldRoomNo is set by the constructor; NewRoomNo must be filled from outside or by
        /// infoRoomNo before submit.
        /// </summary>
        public String OldRoomNo { get; set; }
        public String NewRoomNo { get; set; }

        private BBA01.IServices.IBBA01Service _BBA01Service;
        private BBA01.IServices.IBBA01Service BBA01Service
        {
            get
            {
                // Created on the first get, so a service assigned through the setter before then
                // is used instead.
                if (_BBA01Service == null)
                {
                    _BBA01Service = Activator.CreateInstance<BBA01.Services.BBA01Service>();
                }
                return (BBA01.IServices.IBBA01Service)_BBA01Service;
            }
            set
            {
                _BBA01Service = value;
            }

        }

        private DelegateCommand _OnClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {
            get => _OnClickSubmitCommand;
            set => Set("OnClickSubmitCommand", ref _OnClickSubmitCommand, value);
        }

        private ChangeRoomView _view;
        public ChangeRoomView view
        {
            get => _view;
            set => Set("view", ref _view, value);
        }
        #endregion

        #region constructor

        public ChangeRoomViewModel(ChangeRoomView view, String oldRoomNo)
        {
            this.view = view;
            this.OldRoomNo = oldRoomNo;

            // submit
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit, (p) => { return true; });

            // modify title
            ModifyTitleWindow("ML0163");
        }
        #endregion

        #region method

        /// <summary>
        /// changeRoom
        /// </summary>
        public async void OnClickSubmit(Object obj)
        {
            // Both null and empty count as missing; whitespace such as " " passes.
            if (NewRoomNo == null || NewRoomNo == string.Empty)
            {
                // new room no have null
                WindowShowDialog w = Activator.CreateInstance<WindowShowDialog>();
                ShowDialog(w);
                Action action = () => ShowMessage(w, "ML0001");
                action();
                return;
            }

            // Plain string equality, so "101" and "101 " differ and pass this check.
            if (OldRoomNo == NewRoomNo)
            {
                // new room no have same as old room no
                WindowShowDialog w = Activator.CreateInstance<WindowShowDialog>();
                ShowDialog(w);
                Action action = () => ShowMessage(w, "EL0084");
                action();
                return;
            }

            // update change Room
            Res<Boolean> result = BBA01Service.UpdateChangeRoom(OldRoomNo, NewRoomNo);
            // On failure the service's own messageCode is shown, with an operation label and a
            // table name as its two parameters.
            if (result.isSucceed == false)
            {
                // not have same room no
                WindowShowDialog w = Activator.CreateInstance<WindowShowDialog>();
                ShowDialog(w);
                Action action = () => ShowMessage(w, result.messageCode, "更新（部屋番号）", "BBA01_部屋テーブル");
                action();
                return;
            }

            // show message
            WindowShowDialog w2 = Activator.CreateInstance<WindowShowDialog>();

            ShowDialog(w2);
            Action action2 = () => ShowMessage(w2, "ML0075");
            action2();

            // Blocks the current thread for 500 ms before the refresh.
            Thread.Sleep(500);
            RefreshExplorer();
            // close window
            this.view.Close();
            // The owner must be a StaffOperatorView or the cast throws; its RoomNo receives the
            // new number.
            StaffOperatorView view = (StaffOperatorView)this.view.Owner;
            view.RoomNo = NewRoomNo;
            this.view.Close();
        }

        /// <summary>
        /// Stores the chosen room number and closes this view.
        /// </summary>
        private void infoRoomNo(String s)
        {
            NewRoomNo = s;
            this.view.Close();
        }

        private void WindowClose()
        {
            // Closes this dialog first, then the owning StaffOperatorView.
            StaffOperatorView view = (StaffOperatorView)this.view.Owner;
            this.view.Close();
            view.Close();
        }
        #endregion
    }
}
