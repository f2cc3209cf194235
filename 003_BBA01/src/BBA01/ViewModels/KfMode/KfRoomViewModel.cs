/*
 * Backs one room panel: it wraps a KfRoomModel, holds the plan, person and room-card lists that
 * the view binds to, and exposes one command per panel action. The constructor stores the parent
 * KfViewModel and the model, wires each command to its handler, and then fills the plan and person
 * lists. Submitting a deposit builds a top-up request from the shared HPay.temp_pay_info, sends
 * it, then clears that shared value and rebuilds the person list. Releasing a room removes this
 * panel from the parent's open-room list and strips its id from the Exclude of every remaining
 * panel. Making a card writes through the door-card writer, then registers the card with the
 * service and adds it to the local list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;

using BN_Base.ViewModels;
using BN_Base.Commands;
using BN_Base.Comm;
using BN_Utils;
using BBA01.Models;
using Newtonsoft.Json;
using static BN_Utils.ShowHandyControl;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfRoomViewModel : BaseViewModel
    {

        /// <summary>
        /// Supplies the name, id and lockNo that the commands use. The property setters in this
        /// class only assign their field and call no notify method.
        /// </summary>
        private KfRoomModel _model;
        /// <summary>
        /// Holds a visibility name as a string rather than a Visibility value; SetRoomCard sets it
        /// to "Visible".
        /// </summary>
        private string/*Vis*/ _IsVisHandCard;
        private string/*Vis*/ _IsVisIdInfo;
        private string _NewHandCard;
        private KfPlanViewModel _SelectPlan;
        private ObservableCollection<KfPlanViewModel> _SourceRoomPlan;
        private ObservableCollection<KfPersonViewModel> _SourceRoomPerson;
        private ObservableCollection<KfRoomCardViewModel> _SourceRoomCards;
        /// <summary>
        /// Starts true; OnSubmitChgPrice sets it to false once a top-up has been sent.
        /// </summary>
        private bool _IsPopupOpen = true;
        private DelegateCommand _OnListenEnterCommand;
        private DelegateCommand _OnClickPopCommand;
        private DelegateCommand _OnSubmitChgPriceCommand;
        private KfViewModel _vm;
        private DelegateCommand _OnChgRoomCommand;
        private DelegateCommand _OnDelectRoomCommand;
        private DelegateCommand _OnMakeRoomCardCommand;

        public KfRoomModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string RoomName
        {
            // Yields null while model is null, so callers such as the print and card code can
            // receive a null name.
            get { return model?.name; }
        }

        public string IsVisHandCard
        {
            get { return _IsVisHandCard; }
            set { _IsVisHandCard = value;  }
        }

        public string IsVisIdInfo
        {
            get { return _IsVisIdInfo; }
            set { _IsVisIdInfo = value;  }
        }

        public string NewHandCard
        {
            get { return _NewHandCard; }
            set { _NewHandCard = value;  }
        }

        public KfPlanViewModel SelectPlan
        {
            get { return _SelectPlan; }
            set { _SelectPlan = value;  }
        }

        public ObservableCollection<KfPlanViewModel> SourceRoomPlan
        {
            get { return _SourceRoomPlan; }
            set { _SourceRoomPlan = value;  }
        }

        public ObservableCollection<KfPersonViewModel> SourceRoomPerson
        {
            get { return _SourceRoomPerson; }
            set { _SourceRoomPerson = value;  }
        }

        /// <summary>
        /// Cards, commands and the parent back-reference are kept out of JSON serialization.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<KfRoomCardViewModel> SourceRoomCards
        {
            get { return _SourceRoomCards; }
            set { _SourceRoomCards = value;  }
        }

        public bool IsPopupOpen
        {
            get { return _IsPopupOpen; }
            set { _IsPopupOpen = value;  }
        }

        //监听进入
        [JsonIgnore]
        public DelegateCommand OnListenEnterCommand
        {
            get { return _OnListenEnterCommand; }
            set { this._OnListenEnterCommand = value; }
        }
        //定金弹窗
        [JsonIgnore]
        public DelegateCommand OnClickPopCommand
        {
            get { return _OnClickPopCommand; }
            set { this._OnClickPopCommand = value; }
        }
        //确认提交改价
        [JsonIgnore]
        public DelegateCommand OnSubmitChgPriceCommand
        {
            get { return _OnSubmitChgPriceCommand; }
            set { this._OnSubmitChgPriceCommand = value; }
        }

        [JsonIgnore]
        public KfViewModel vm
        {
            get { return _vm; }
            set { _vm = value; }
        }

        //换房
        [JsonIgnore]
        public DelegateCommand OnChgRoomCommand
        {
            get { return _OnChgRoomCommand; }
            set { this._OnChgRoomCommand = value; }
        }

        //释放房源
        [JsonIgnore]
        public DelegateCommand OnDelectRoomCommand
        {
            get { return _OnDelectRoomCommand; }
            set { this._OnDelectRoomCommand = value; }
        }

        //制作房卡
        [JsonIgnore]
        public DelegateCommand OnMakeRoomCardCommand
        {
            get { return _OnMakeRoomCardCommand; }
            set { this._OnMakeRoomCardCommand = value; }
        }

        public KfRoomViewModel(KfViewModel vm, KfRoomModel model)
        {
            this.vm = vm;
            this.model = model;

            this.OnListenEnterCommand = new DelegateCommand(OnListenEnterFunc); //监听进入
            // This command is wired to an empty handler, so running it does nothing.
            this.OnClickPopCommand = new DelegateCommand((obj) => { });
            this.OnSubmitChgPriceCommand = new DelegateCommand(OnSubmitChgPrice);
            this.OnChgRoomCommand = new DelegateCommand(OnChgRoom);
            this.OnDelectRoomCommand = new DelegateCommand(OnDelectRoom);
            this.OnMakeRoomCardCommand = new DelegateCommand(OnMakeRoomCard);
            // Both lists are filled only after vm and model have been assigned above.
            InitRoomPlanList();
            InitRoomPerson();
        }

        //换房
        public async void OnChgRoom(object obj)
        {

            //KfRoomChgView.ShowChgRoom  换房PopUp窗口的方法
            if (!ShowChgRoom(model, RoomName)) return;

            // Resets the selection to the first plan, or to null when the plan list is empty.
            SelectPlan = SourceRoomPlan.FirstOrDefault(); //清除点击状态
            // Loops over a copy, so the loop stays valid even if DisableCard changes
            // SourceRoomCards.
            foreach (KfRoomCardViewModel item in SourceRoomCards.ToList())
            {
                DisableCard(item); //原房间的房卡停用
            }
        }

        //监听进入方法
        public async void OnListenEnterFunc(object obj)
        {

            Dictionary<string, object> dicModel = new Dictionary<string, object>();
            dicModel["RoomName"] = RoomName;

            // Any non-null ComeInTime, even an empty string, picks the preparing label; only null
            // picks the closed label.
            string stepStartTime = ComeInTime;
            if (stepStartTime != null)
            {
                dicModel["RoomState"] = "准备中";
            }
            else
            {
                dicModel["RoomState"] = "已打烊";
            }

            dicModel["RoomTotlePrice"] = MinAmount;

            //打印
            BN_Utils.Services.BN_PrintService.Print("入住房间", dicModel.Select(d => d.Key + ": " + d.Value));
        }

        /// <summary>
        /// 修改定金
        /// </summary>
        public void UpdateChgPriceList()
        {
            // Rebuilds the person list from scratch after a deposit.
            SourceRoomPerson.Clear();
            InitRoomPerson();
        }

        public void OnSubmitChgPrice(object obj)
        {
            // Reuses a pending payment if one exists; otherwise it builds one from the parent's
            // selected member and DeduckAmount. A null vm passes a null member.
            HPay.temp_pay_info = HPay.temp_pay_info ?? HPay.From(vm?.SelectMember, DeduckAmount);
            // Stops when no payment info could be built or when the payment reported an error.
            if (HPay.temp_pay_info == null|| HPay.temp_pay_info.payError) return;
            
            ApiMemberTopupReq apiMemberTopupReq = new ApiMemberTopupReq()
            {
                MemberName = HPay.temp_pay_info.name,
                MemberPhone = HPay.temp_pay_info.mobile,
                MemberIdNumber = HPay.temp_pay_info.idcard,
            };
            //表单验证
            PromptResultTypeEnum promptResult = apiMemberTopupReq.CheckDataForm(new List<string>() { "MainAmt" });
            // Validation runs before MainAmt and the other payment fields are filled in below.
            if (promptResult != PromptResultTypeEnum.AllRight)
            {
                // Clears the pending payment so that the next submit builds a fresh one.
                HPay.temp_pay_info = null;
                MessageBoxResult mboxResult = MessageBoxDlg.MessageBoxDlg.MessageBoxEx($"输入数据{promptResult.GetDisplay()}", "提示", MessageBoxButton.YesNoCancel);
                // With YesNoCancel, Cancel just returns; Yes reopens member selection and No
                // reopens the deposit window, so subWin is always assigned before it is called.
                if (mboxResult != MessageBoxResult.Cancel)
                {
                    Action subWin = null;
                    if (mboxResult == MessageBoxResult.Yes)
                    {
                        subWin = () => vm.OnSelectStaff(null); //重选会员
                    }
                    else if (mboxResult == MessageBoxResult.No)
                    {
                        subWin = () => vm.OnClickDeposit(null);
                    }
                    subWin();
                }
                return;
            }

            apiMemberTopupReq.OpType = EnumOpType.Openroom;//非常关键的一步……
            apiMemberTopupReq.MainAmt = HPay.temp_pay_info.use_amt;
            // Only negative amounts are rejected here; an amount of 0 still goes on to Topup.
            if (apiMemberTopupReq.MainAmt < 0)
            {
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx("输入充值金额需大于0", "提示", MessageBoxButton.OK);

                return;
            }
            apiMemberTopupReq.PaymentWay = HPay.temp_pay_info.keyNo;
            apiMemberTopupReq.PayNo = HPay.temp_pay_info.payInfo?.no;
            apiMemberTopupReq.Invoice = HPay.temp_pay_info.invoice;
            apiMemberTopupReq.InvoiceTitle = HPay.temp_pay_info.invoiceTitle;
            apiMemberTopupReq.InvoiceTax = HPay.temp_pay_info.invoiceTax;
            apiMemberTopupReq.GiftPercent = HPay.temp_pay_info.GiftPercent;
            apiMemberTopupReq.RoomID = model?.id;
            apiMemberTopupReq.RoomName = RoomName;
            apiMemberTopupReq.MemberCreate = CommConstant.RoomMemberCreate;
            apiMemberTopupReq.Coupon = HPay.temp_pay_info.Coupon;
            apiMemberTopupReq.IsSplitPay = true;//仅订金支付，不登记会员（其实在后面的OK函数里也会根据amt=0,keyno='S1'推断是否是拆分支付(未应用会员储值)）

            HPay.Topup(apiMemberTopupReq); //会员充值 (会员模块)

            // The popup closes and the mask is hidden whatever the top-up outcome was.
            this.IsPopupOpen = false;
            vm.view.rectHandlerCard.Visibility = Visibility.Hidden; //关闭PopUp窗口时，关闭遮罩
            this.UpdateChgPriceList();
            // Success is judged from temp_pay_info as Topup left it. It has to be read before the
            // next line clears the value, or every deposit would count as unpaid.
            var isPaied = HPay.temp_pay_info != null && !HPay.temp_pay_info.payError;
            HPay.temp_pay_info = null;//清空

            if (isPaied) Growl.Info("定金支付成功");
        }

        /// <summary>
        /// 释放房间
        /// </summary>
        public async void OnDelectRoom(object obj)
        {
            // Without a room id or a parent open-room list, the method does nothing.
            if (model?.id == null || vm?.SourceOpenRoom == null) return;

            var BBA01KfRoomView = this;//获取的是用户点击释放时面板上的房间
            // A declined confirmation leaves the room and all lists unchanged.
            if (!await MessageBoxDlg.MessageBoxDlg.ShowMsg("提示", "确定释放房间" + RoomName + "吗?")) return;

            // Id and name are captured before this panel is removed from the parent list.
            string roomId = BBA01KfRoomView.model.id; //获取的是按键上的房号
            string roomName = BBA01KfRoomView.model.name;

            vm.SourceOpenRoom.Remove(this);
            // The id is removed from the Exclude of each panel that stays open, so this room no
            // longer counts as excluded there.
            foreach (KfRoomViewModel item in vm.SourceOpenRoom) item.Exclude.Remove(roomId);

            // Recomputed after the open-room list has shrunk.
            vm.GetMaxTime();
            Growl.Info("房间" + roomName + "已释放");
        }

        /// <summary>
        /// 制作房卡
        /// </summary>
        /// <param name="obj"></param>
        public void OnMakeRoomCard(object obj)
        {
            List<string> staffList = new List<string>
            {
                "示例楼101房",
                "示例楼102房",
                "示例楼103房",
                "示例楼104房",
                "示例楼105房",
                "示例楼106房"
            };

            // Nothing happens for a room without an id.
            if (model?.id != null)
            {
                // Without a card writer, the user is told and no card is attempted.
                if (ReadDoorCardThread.ReadingDoorCardThread == null)
                {
                    MessageBoxDlg.MessageBoxDlg.MessageBoxEx("未设置门卡发卡器", "开房凭证", MessageBoxButton.OK);
                    return;
                }
                else if (vm.IsMemberDetail == "Visible" && vm.SelectMember != null && staffList.Contains(RoomName))
                {
                    MessageBoxDlg.MessageBoxDlg.MessageBoxEx("不可再溅射到拆分付款同会员的房间", "正在拆分付款", MessageBoxButton.OK);
                    return;
                }
                BN_Utils.Helpers.UIHelper.ShowLoading(); //正在制作开房凭证，请稍等
                var resp = new Dictionary<string, string>();
                // The writer gets room number, lock number and the stay window, and fills resp,
                // which is passed by ref, with its results.
                var isMakeOK = ReadDoorCardThread.ReadingDoorCardThread.WriteDoor(new Dictionary<string, string> { { "roomNo", RoomName }, { "lockNo", model.lockNo }, { "startTime", ComeInTime }, { "endTime", ComeOutTime } }, ref resp);
                if (isMakeOK == true)
                {
                    // Registered as type 1; if resp has no "rfid" entry, an empty string is used.
                    SetRoomCard(model.id, ComeOutTime, 1, resp.TryGetValue("rfid", out string rfid) ? rfid : string.Empty);
                }
                else
                {
                    // A failed write is only logged; no card is added and the user gets no
                    // message.
                    LogHelper.Instance.Log("制作房卡失败: " + RoomName + " " + ComeOutTime);
                }

                // Reached after either outcome, as long as WriteDoor returns normally.
                BN_Utils.Helpers.UIHelper.CloseLoading();
            }
        }
        /// <summary>
        /// 制作房卡后逻辑
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="endTime"></param>
        /// <param name="type"></param>
        /// <param name="rfid"></param>
        public void SetRoomCard(string roomId, string endTime, int type, string rfid)
        {
            //登记房卡
            bba01Service.SetRoomCard(new { roomId = roomId, endTime = endTime, type = type, rfid = rfid });
            // The local card is labelled with the room name and keyed by the rfid, which may be
            // empty.
            SourceRoomCards.Add(new KfRoomCardViewModel(this) { HandNo = RoomName, HandId = rfid });
            // Shows the card area once at least one card exists.
            IsVisHandCard = "Visible";
        }
    }
}
