/*
 * Backs the room-remark editor in the room detail view. Remark holds the typed text, and
 * OnClickButtonCommand sends it with the parent RoomDetail1ViewModel's scan code through
 * SetRemarkAsync. IsEnableClick guards against a second click while a save is pending. On success
 * the parent's remark panel closes and its RemarkText takes the new text. On failure the message
 * is shown and the editor stays open.
 */
using BN_Base.Commands;
using System;
using System.Collections.Generic;

namespace BBA01.ViewModels.RoomDetial1
{
    public class RoomRemarkViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private string remark;

        public string Remark
        {
            get { return this.remark; }
            set
            {
                this.remark = value;
                NotifyPropertyChanged(nameof(Remark));
            }
        }

        private bool isEnableClick = true;

        public bool IsEnableClick
        {
            get { return this.isEnableClick; }
            set
            {
                this.isEnableClick = value;
                NotifyPropertyChanged(nameof(IsEnableClick));
            }
        }

        public RoomRemarkViewModel(RoomDetail1ViewModel viewModel)
        {
            this.roomViewModel = viewModel;
            // The can-execute predicate always returns true, so repeated clicks are stopped inside
            // OnClickButton through IsEnableClick instead.
            this.OnClickButtonCommand = new DelegateCommand(OnClickButton, o => true);
        }

        private RoomDetail1ViewModel roomDetailViewModel;

        public RoomDetail1ViewModel roomViewModel
        {
            get { return this.roomDetailViewModel; }
            set
            {
                this.roomDetailViewModel = value;
                NotifyPropertyChanged(nameof(roomViewModel));
            }
        }

        private DelegateCommand onClickButtonCommand;

        public DelegateCommand OnClickButtonCommand
        {
            get { return this.onClickButtonCommand; }
            set
            {
                this.onClickButtonCommand = value;
                NotifyPropertyChanged(nameof(OnClickButtonCommand));
            }
        }

        private async void OnClickButton(object e)
        {
            // If this is null, the ?. reads put null into useId, ch and op_id instead of throwing.
            var globalVM = BN_Base.Comm.Common.userInfo;

            if (IsEnableClick == false)
            {
                return;
            }

            // Cleared before the await so that clicks arriving during the request return early. It
            // is set back to true after either outcome below.
            IsEnableClick = false;

            Dictionary<string, object> param = new Dictionary<string, object>();

            param.Add("MethodName", "CreateRoomRemark");

            param.Add("remark", Remark);
            param.Add("useId", globalVM?.staffId);

            param.Add("op", "set room remark");
            param.Add("ch", globalVM?.code);
            param.Add("op_id", globalVM?.staffId);
            param.Add("bar_code", this.roomViewModel.ScanCodeText);


            var result = await this.roomViewModel.SetRemarkAsync(param);

            if (result.IsSuccess == false)
            {
                IsEnableClick = true;
                BN_Utils.Services.MsgBoxServices.Instance.Show(this, result.MessageText);
                return;
            }

            IsEnableClick = true;
            // Remark is copied to the parent only after a successful call, so a failed save leaves
            // the parent's RemarkText unchanged.
            this.roomViewModel.IsOpenSetRemark = false;
            this.roomViewModel.RemarkText = this.Remark;
        }
    }
}
