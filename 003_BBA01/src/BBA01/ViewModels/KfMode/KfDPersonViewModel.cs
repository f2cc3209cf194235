/*
 * Backs one guest entry in a room's detail panel, holding the guest record and the owning detail
 * view model passed to the constructor. Changing guest info first loads that guest's data through
 * the edit dialog's view model, and shows the dialog only if the load succeeds. Leaving the room
 * checks that the guest has not left and that the counter mode allows it. It then gathers
 * unsettled items in a dialog and sends the leave request on a worker thread. Both paths reload
 * the owning detail through its RefreshCommand after success.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using BN_Base.Models;
using MessageBoxDlg;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 住客信息界面 DataContext
    /// </summary>
    public class KfDPersonViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private Models.KfEnterInfo enterInfo;
        private KfDetailInfoViewModel detailInfo;

        private BN_Base.Commands.DelegateCommand leaveRoomCommand;
        private BN_Base.Commands.DelegateCommand chgCustInfoCommand;

        public Models.KfEnterInfo model
        {
            set { enterInfo = value; }
            get { return enterInfo; }
        }

        /// <summary>
        /// VM
        /// </summary>
        public KfDetailInfoViewModel vm
        {
            set { detailInfo = value; }
            get { return detailInfo; }
        }

        /// <summary>
        /// 离店按钮是否可见：住客尚未离店时可见
        /// </summary>
        public string IsVisLeaveBtn
        {
            // A null or empty leaveTime means the guest is still staying. OnLeaveRoom reuses this
            // string as its first guard.
            get { return string.IsNullOrEmpty(model.leaveTime) ? "Visible" : "Hidden"; }
        }
        
        /// <summary>
        /// 离店
        /// </summary>
        public BN_Base.Commands.DelegateCommand OnLeaveRoomCommand
        {
            set { leaveRoomCommand = value; }
            get { return leaveRoomCommand; }
        }

        /// <summary>
        /// 变更住客信息
        /// </summary>
        public BN_Base.Commands.DelegateCommand OnChgCustInfoCommand
        {
            set { chgCustInfoCommand = value; }
            get { return chgCustInfoCommand; }
        }

        public KfDPersonViewModel(KfDetailInfoViewModel vm, Models.KfEnterInfo model)
        {
            OnLeaveRoomCommand = new BN_Base.Commands.DelegateCommand(OnLeaveRoom);

            OnChgCustInfoCommand = new BN_Base.Commands.DelegateCommand(OnChgCustInfo);

            this.vm = vm;

            this.model = model;
        }

        private async void OnChgCustInfo(object e)
        {
            // The lookup pairs this guest's id with the owning detail's room uid, so the dialog
            // loads this guest's data for this room.
            var info = new BAeInfo()
            {
                customId = model.id,
                roomUid = vm.model.RoomUid
            };

            var dlg = new Views.KfDPersonInfoChgView();
            // The dialog's view model fetches the data before the window is shown. On failure D2
            // holds the message and the dialog is never displayed.
            var replay = await dlg._vm.GetCustInfo(info);

            if (!replay.T)
            {
                MsgBox.ShowOK(replay.D2);
                return;
            }

            // The command parameter is taken as an element inside the window that should own the
            // dialog.
            dlg.Owner = Window.GetWindow(e as DependencyObject);

            dlg.ShowDialog();

            // DialogResult is nullable. Only an explicit true reloads the room detail, and closing
            // with null or false leaves the shown data unchanged.
            if (dlg.DialogResult != null && dlg.DialogResult == true)
            {
                vm.RefreshCommand.Execute(null);
            }
        }

        private void OnLeaveRoom(object e)
        {
            // A guest who already has a leaveTime cannot leave again, so the command returns
            // without a message.
            if (!IsVisLeaveBtn.Equals("Visible"))
            {
                return;
            }

            // Only CounterExecType "1" proceeds. Any other value shows the parent's prepared
            // message instead.
            if (vm.ParentDetail.CounterExecType != "1")
            {
                //非客单模式不允许离店
                MsgBox.ShowOK(vm.ParentDetail.msgOfNotCounter);
                return;
            }

            var dlg = new Views.NoLeaveView();
            // A non-null return is treated as an error text and stops the flow before the dialog
            // is filled from NoLeaveRansV2.
            string error = vm.AllHouseList.Load(model);
            if (error != null)
            {
                MsgBox.ShowOK(error);
                return;
            }
            dlg.nsCommodityList.Init(vm.AllHouseList.NoLeaveRansV2);
            dlg.Owner = Window.GetWindow(vm.ParentDetail.UC);
            dlg.ShowDialog();

            if (dlg.DialogResult == true)
            {
                var vmDialog = dlg.DataContext as KfNLeaveViewModel;

                BeforeLeaveRoom();

                // The request view model turns the dialog's sale list and extended total into the
                // closing person, minimum charge and the two detail lists. The same minimum charge
                // is sent as both the check-out amount and the real consumption.
                var vmReq = new ResetNoLeaveDetailViewModel(model.id, vmDialog.ListCabinetSale, vmDialog.TotalExtended);

                var reqObj = new DBLiInfo()
                    {
                        HouseId = vm.model.RoomUid,
                        CustomId = model.id,
                        ClosePeople = vmReq.closePeople,
                        CheckOutAcount = vmReq.dMinCharge,
                        RealConsume = vmReq.dMinCharge,
                        CheckAcountAction = "1", //离店账款操作权限
                        CommodityDetailInfo = vmReq.GetCommodityDetailInfoNoCounter(),
                        ExStayList = vmReq.GetExStayList()
                    };
                
                // Only in mixed mode is the group keep id from the parent's downloaded data
                // attached to the request.
                if (vm.ParentDetail.MixedVM.IsMixedMode)
                {
                    reqObj.GroupKeepId = vm.ParentDetail.downData.GroupKeepId;
                }

                // The service call runs on a worker thread. The continuation is scheduled on the
                // captured UI synchronization context, so the message box and the refresh run on
                // the UI thread.
                Task.Run(() =>
                {
                    return vm.ParentDetail.bdSN.LeaveRoomV3(vm.ParentDetail.downData.AccNo, reqObj);
                })
                .ContinueWith(task =>
                {
                    var reply = task.Result;

                    var repObj = ResponseObject<string>.From(reply);
                    // Codes 0 and -140000000 both refresh without a message. Any other code shows
                    // D2, and -10200104 also refreshes after that message.
                    if (repObj.D1 == 0 || repObj.D1 == -140000000)
                    {
                        vm.RefreshCommand.Execute(null);
                    }
                    else
                    {
                        MsgBox.ShowOK(repObj.D2);

                        if (repObj.D1 == -10200104)
                        {
                            vm.RefreshCommand.Execute(null);
                        }
                    }
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void BeforeLeaveRoom()
        {

        }

    }
}
