/*
 * Refunds a single deposit record (Depo) shown inside a KfDetailInfoViewModel. OnClickRefund
 * accepts only pay types 1, 2 and 3, asks for confirmation and resolves the terminal device id. It
 * then runs the bill-printer step and posts request KF0007 through the parent detail view's http
 * client. On success it sends a disable-card notification, reloads the detail view model and posts
 * a room-state update, so vm, its ParentDetail and that view must all be set.
 */
using BBA01.Models;
using BN_Base.ViewModels;
using System;
using BN_Base.Commands;
using BN_Utils;
using BN_Base.Common;
using BBA01.Views.OpenRoom2;
using Newtonsoft.Json;
using BN_Base.Common.LogModel;
using BBA01.IServices;
using BBA01.Services;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfDDepositViewModel : BaseViewModel
    {
        private Depo model_;
        public Depo model { get => model_; set => Set(ref model_, value); }

        private KfDetailInfoViewModel vm_;
        /// <summary>
        /// Supplies the room id, the reload through InitData and, through ParentDetail, the view
        /// and its http client.
        /// </summary>
        public KfDetailInfoViewModel vm { get => vm_; set => vm_ = value; }

        private DelegateCommand onClickRefundCommand;
        public DelegateCommand OnClickRefundCommand { get => onClickRefundCommand ?? (onClickRefundCommand = new DelegateCommand(OnClickRefund)); set => onClickRefundCommand = value; }

        public KfDDepositViewModel(KfDetailInfoViewModel vm, Depo model)
        {
            this.vm = vm;
            this.model = model;
        }

        /// <summary>
        /// 退/转押金
        /// </summary>
        /// <param name="e"></param>
        private async void OnClickRefund(object e)
        {
            // Any other PayType, for example 4, is rejected with a message before anything is
            // sent.
            if (model.PayType != 1 && model.PayType != 2 && model.PayType != 3)
            {
                ShowMsgBox("存款类型不能退款!");
                return;
            }
            // Only Cancel aborts; OK continues.
            if (System.Windows.MessageBox.Show("确定退款吗", "退款确认", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                return;

            // Resolved as in KfCreditViewModel.OnSubmit: with devices enabled, an empty number
            // from GetDevNO ends the refund without a message.
            var odeviceid = Common.LoginInfo.Device;
            if (AppSetting.IsUseDevice)
            {
                var sc = BLLMethods.GetIDeviceControler(Business.BillPrinter, Business.BillPrinterDeviceName, Common.ClientType);
                odeviceid = LoginInfo.GetDevNO(ConstVars.BillPrinter, sc == null || !sc.IsConnect ? "" : sc.deviceInfo.ReadString);
                if (string.IsNullOrEmpty(odeviceid))
                {
                    return;
                }
            }


            // Built from the logged-in UID plus the two-digit day, e.g. UID "U9" on the 15th gives
            // "U915", before SHA1_Encrypt.
            var pwd = LoginInfo.UID + DateTime.Now.ToString("dd");
            // pPayType is always sent as 2, whatever model.PayType holds; pId and pRId identify
            // the deposit and its room.
            var pars = new
            {
                code = "KF0007",
                data = new
                {
                    pId = model.Id,
                    pRId = model.RId,
                    pOppr = LoginInfo.UID,
                    pPwd = BLLMethods.SHA1_Encrypt(pwd),
                    pPayType = 2,
                    pRremark = "",
                    pTermOpid = odeviceid,
                    pFlows = Common.Business.PrFlows
                }
            };
            var result2 = BLLMethods.DevCtrlResultPromptExt(ConstVars.BillPrinter, Business.BillPrinterDeviceName, pars);
            // A false IsCancel reports cancellation through the parent view. A failed device
            // result or a false IsNext ends with a print-failure message.
            if (result2.IsCancel == false)
            {
                vm.ParentDetail.view.ShowMsgBox("打印撤销!");
                return;
            }
            else
            {
                if (AppSetting.IsUseDevice && result2.Result != "0")
                {
                    ShowMsgBox("打印账单失败,已经取消账单!");
                    return;
                }
                else if (result2.IsNext == false)
                {
                    ShowMsgBox(result2.Tips);
                    ShowMsgBox("打印账单失败,已经取消账单!");
                    return;
                }
            }

            // The success steps also sit inside the try, so any exception there is logged at FATAL
            // level and reported as network unreachable.
            try
            {
                //使用直接发送
                var json = await vm.ParentDetail.view.http.PostAsync("KF0007", pars);
                var data = HttpBLl.Create().GetData(json);
                // A false State shows no message.
                if(data.State)
                {
                    ShowMsgBox("退款成功!");
                    // Passes 0 as the card argument, with the detail view model as context.
                    new BBA01Service().SendDisableCardNotify(0, vm);
                    // Reloads the detail data, then asks ParentDetail to update the state of room
                    // vm.model.RId with type 1.
                    vm.InitData();
                    await vm.ParentDetail.PostAsync(ConstVars.TaskType.KfMode_Service_UpRoomState,
                    new
                    {
                        id = vm.model.RId,
                        type = 1
                    });
                }
            }
            catch (Exception ex)
            {
                LogService.WriteLog($"操作失败,网络不可达!   {ex.Message}", LogModel.LogLevel.FATAL);
                ShowMsgBox("操作失败，网络不可达!");
            }
        }
    }
}
