/*
 * Drives a room checkout dialog and holds the room model, the key-card list and selection, and the
 * card, deposit-return and remark inputs bound from the view. OnSubmit validates those inputs and
 * the minimum-consumption rules, asks for confirmation and resolves a terminal device id. It then
 * runs the bill-printer step through BLLMethods.DevCtrlResultPromptExt and posts request KF0047
 * through the view's http client. On success it sends a disable-card notification for the selected
 * card and sets the view's DialogResult to true. The view passed to the constructor supplies both
 * the messages and the http client.
 */
using BBA01.Models;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BN_Base.Common;
using BN_Utils;
using Newtonsoft.Json;
using BN_Base.Common.LogModel;
using System.Windows;
using BBA01.IServices;
using BBA01.Services;
using BEA01.Services;

namespace BBA01.ViewModels.KfMode
{
    public class KfCreditViewModel : BaseViewModel
    {
        private KfDRoomModel model_;
        public KfDRoomModel model { get => model_; set => Set(ref model_, value); }

        /// <summary>
        /// 账单合计
        /// </summary>
        public double OrderAmt => 0;

        /// <summary>
        /// 押金合计
        /// </summary>
        public double DepositAmt => 0;

        /// <summary>
        /// 需结算金额
        /// </summary>
        public double UseableAmount => 0;

        /// <summary>
        /// 操作员姓名
        /// </summary>
        public string OperName => model?.Operator;

        private ObservableCollection<KfEnterInfo> sourceHandCard = new ObservableCollection<KfEnterInfo>();
        public ObservableCollection<KfEnterInfo> SourceHandCard { get => sourceHandCard; set => Set(ref sourceHandCard, value); }

        private KfEnterInfo selectHandCard;
        public KfEnterInfo SelectHandCard
        {
            get => selectHandCard;
            set
            {
                Set(ref selectHandCard, value);
            }
        }

        /// <summary>
        /// 是否显示钥匙信息行
        /// </summary>
        private string isVisHandCard;
        /// <summary>
        /// Holds the string "Visible" or "Hidden" and is written only by the IsCheckedCard setter.
        /// </summary>
        public string IsVisHandCard { get => isVisHandCard; set => Set(ref isVisHandCard, value); }

        /// <summary>
        /// 是否有钥匙卡
        /// </summary>
        private bool isCheckedCard = true;
        public bool IsCheckedCard
        {
            get => isCheckedCard;
            set
            {
                // After Set stores the value, true maps to "Visible" and false to "Hidden", so the
                // key-card row follows the checkbox.
                Set(ref isCheckedCard, value);
                if (isCheckedCard == true)
                {
                    IsVisHandCard = "Visible";
                }
                else
                    IsVisHandCard = "Hidden";
            }
        }

        /// <summary>
        /// 押金是否退
        /// </summary>
        private bool isCheckedBack;
        public bool IsCheckedBack { get => isCheckedBack; set => Set(ref isCheckedBack, value); }


        /// <summary>
        /// 备注
        /// </summary>
        private string remark;
        public string Remark
        {
            get => remark;
            set
            {
                Set(ref remark, value);
            }
        }

        private KfCreditView view_;

        public KfCreditView view { get => view_; set => view_ = value; }

        private DelegateCommand onSubmitCommand;
        /// <summary>
        /// Creates the command on first read and reuses it afterwards.
        /// </summary>
        public DelegateCommand OnSubmitCommand { get => onSubmitCommand ?? (onSubmitCommand = new DelegateCommand(OnSubmit)); set => onSubmitCommand = value; }

        public IBBA01Service bba01Service { get; set; }

        public KfCreditViewModel(KfCreditView view, KfDRoomModel model)
        {
            this.bba01Service = new BBA01Service();
            this.view = view;
            this.model = model;
        }

        public async void OnSubmit(object obj)
        {
            // A key-card type is required only while IsCheckedCard is true.
            if (SelectHandCard == null && IsCheckedCard)
            {
                ShowMsgBox("请选择钥匙类型!");
                return;
            }
            // Null, empty and whitespace-only remarks are rejected. This check must run before the
            // Contains call below, which would throw on a null remark.
            if (remark == null || remark.Trim() == "")
            {
                ShowMsgBox("备注需要填写!");
                return;
            }

            // Without a key card, the remark must mention "退押金" unless the deposit-return box is
            // checked. For example, with both boxes unchecked the remark "换房" is rejected.
            if (IsCheckedCard == false && !remark.Contains("退押金") && IsCheckedBack == false)
            {
                ShowMsgBox("备注需要填写退押金!");
                return;
            }

            // Business.CBLowConsume picks the rule that applies. When it is off, a negative
            // UseableAmount is refused; when it is on, submission needs a positive UseableAmount.
            if (!Business.CBLowConsume && UseableAmount < 0)
            {
                //not OK
                ShowMsgBox("最低消费为0,不能退款!");
                return;
            }

            if (Business.CBLowConsume && UseableAmount <= 0)
            {
                //not  ok
                ShowMsgBox("已经满足最低消费!");
                return;
            }


            var showmsg = $"确定退房，房间:{model.Descr}吗?";
            // Only an explicit No cancels; any other result continues.
            var result = MessageBoxDlg.MessageBoxDlg.MessageBoxEx(showmsg, "退房", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.No)
            {
                ShowMsgBox("退房取消!");
                return;
            }

            // Defaults to the logged-in device. With AppSetting.IsUseDevice, the bill printer's
            // ReadString is passed to GetDevNO, or "" when the controller is missing or
            // disconnected. An empty result ends submission without a message.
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

            // The operator plus the two-digit day of the month, e.g. operator "A01" on the 7th
            // gives "A0107", is then passed through BLLMethods.SHA1_Encrypt.
            var pwd = model.Operator + DateTime.Now.ToString("dd");
            // pRefundAmt is the absolute value of a negative UseableAmount (-30 gives 30) and 0
            // when it is positive. pUseCard and pBackAmt turn the two checkboxes into 1 or 0.
            var pars = new
            {
                code = "KF0047",
                data = new
                {
                    pId = "",
                    pCusId = model.CusId,
                    pAcntId = "",
                    pPadNo = model.PadNo,
                    pOppr = model.Operator,
                    pPwd = BLLMethods.SHA1_Encrypt(pwd),
                    pMin = 0,
                    pAmt = UseableAmount,
                    pUseCard = IsCheckedCard ? 1 : 0, //缺不用退钥匙卡，用不用先不说了
                    pZeroized = 0,
                    pBackAmt = IsCheckedBack ? 1 : 0,
                    pMemo = Remark,
                    pFlows = Common.Business.PrFlows,
                    pDeposAmt = model.DepoAmt, //押金金额
                    pOrderAmt = OrderAmt, //订金金额
                    pCardCost = 0, 
                    pRefundAmt = UseableAmount > 0 ? 0 : Math.Abs(UseableAmount),
                    pIsCash = 0,
                    pTermOpid = odeviceid,
                }
            };
            // The same pars object goes to the bill-printer step and is later posted, so both see
            // identical data.
            var result2 = BLLMethods.DevCtrlResultPromptExt(ConstVars.BillPrinter, Business.BillPrinterDeviceName, pars);
            // When IsCancel is false, the view shows "打印撤销!" and the flow stops. Otherwise, a
            // non-"0" Result with devices enabled, or IsNext being false, stops with a
            // print-failure message.
            if (result2.IsCancel == false)
            {
                view.ShowMsgBox("打印撤销!");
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

            //直接使用view里的http传输
            var httpUtils = view.http;

            // The request code is passed as the post argument and also sits inside pars.code.
            var json = await httpUtils.PostAsync("KF0047", pars);
            var data = HttpBLl.Create().GetData(json);
            LogService.WriteLog($"Req:{pars.code}");
            // The response is logged at FATAL level whatever its outcome.
            LogService.WriteLog($"Resp:{json}", LogModel.LogLevel.FATAL);
            if (data.State)
            {
                ShowMsgBox("退房成功!");
                view.ShowMsgBox("退房成功!");
                // A new BBA01Service sends the notification for SelectHandCard. It can be null
                // here, because a card was required only when IsCheckedCard was true.
                new BBA01Service().SendDisableCardNotify(SelectHandCard, this);
                // Setting DialogResult to true reports success to whoever opened the view.
                view.DialogResult = true;
                LogService.WriteLog($"退房成功!");
            }
            else
            {
                // On a false State, only this view message is shown; the response was already
                // logged above.
                view.ShowMsgBox("退房失败！");
            }
        }


        private void ShowMsgBox(string e)
        {
            // Uses the standard WPF MessageBox, unlike the view.ShowMsgBox calls.
            System.Windows.MessageBox.Show(e);
        }
    }

}
