using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;

using BN_Base.ViewModels;
using BN_Base.Commands;
using BN_Utils.Helper;

using DRAROTRA.Services;
using BBA01.Models;
using BBA01.Views.OpenDocument;
using MaterialDesignThemes.Wpf;
using MessageBoxDlg;
using BBA01.Views.OpenRoom2;
using Newtonsoft.Json;
using BEA01.Codes5;
using DRAROTRA.Models;
using BN_Utils.Models;
using MessageBoxDlg.Models;
using BBA01.Views;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfRoomViewModel : BaseViewModel
    {

        private KfRoomModel _model;
        private string/*Vis*/ _IsVisHandCard;
        private string/*Vis*/ _IsVisIdInfo;
        private string _NewHandCard;
        private KfPlanViewModel _SelectPlan;
        private ObservableCollection<KfPlanViewModel> _SourceRoomPlan;
        private ObservableCollection<KfPersonViewModel> _SourceRoomPerson;
        private ObservableCollection<KfRoomCardViewModel> _SourceRoomCards;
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
            get { return model.Name; }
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
        public DelegateCommand OnListenEnterCommand
        {
            get { return _OnListenEnterCommand; }
            set { this._OnListenEnterCommand = value; }
        }
        //定金弹窗
        public DelegateCommand OnClickPopCommand
        {
            get { return _OnClickPopCommand; }
            set { this._OnClickPopCommand = value; }
        }
        //确认提交改价
        public DelegateCommand OnSubmitChgPriceCommand
        {
            get { return _OnSubmitChgPriceCommand; }
            set { this._OnSubmitChgPriceCommand = value; }
        }

        public KfViewModel vm
        {
            get { return _vm; }
            set { _vm = value; }
        }

        //换房
        public DelegateCommand OnChgRoomCommand
        {
            get { return _OnChgRoomCommand; }
            set { this._OnChgRoomCommand = value; }
        }

        //释放房源
        public DelegateCommand OnDelectRoomCommand
        {
            get { return _OnDelectRoomCommand; }
            set { this._OnDelectRoomCommand = value; }
        }

        //制作房卡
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
            this.OnClickPopCommand = new DelegateCommand((obj) => { });
            this.OnSubmitChgPriceCommand = new DelegateCommand(OnSubmitChgPrice);
            this.OnChgRoomCommand = new DelegateCommand(OnChgRoom);
            this.OnDelectRoomCommand = new DelegateCommand(OnDelectRoom);
            this.OnMakeRoomCardCommand = new DelegateCommand(OnMakeRoomCard);
            InitRoomPlanList();
            InitRoomPerson();
        }

        //换房
        public async void OnChgRoom(object obj)
        {

            //KfRoomChgView.ShowChgRoom  换房PopUp窗口的方法
            KfRoomChgView.ShowChgRoom(model, vm.TopRoomName, vm.TopKeyNoByRoomOpen, vm.TopDepositPrice, vm);

            vm.IsAppToBlack = Visibility.Visible;
            vm.ShadeAppOpen = true;
            KfMainViewModel.MainVM.ChgAppShow((int)BN_Base.VM.AppShowName.Pop1); //PopUp窗口(遮罩属性)
            vm.IsPopView = true;

            foreach (KfPlanViewModel item in vm.SourceRoomPlan)
            {
                item.IsPressedEn = false;
                item.IsLocalPress = false; //清除点击状态

                item.IsVisRoomMask = Visibility.Hidden;
            }
            foreach (KfRoomCardViewModel item in vm.SourceRoomCards)
            {
                item.IsPressedEn = false;
            }
        }

        //监听进入方法
        public async void OnListenEnterFunc(object obj)
        {

            Dictionary<string, object> dicModel = new Dictionary<string, object>();
            dicModel["RoomName"] = vm.TopRoomName;

            string stepStartTime = ViewHelper.GetItem(vm.TopKfPlanModel.Items, nameof(KfStepItemModel.StepNo), CommConstant.NoCloseMemberPhone)?.StartTime ?? null;
            if (stepStartTime != null)
            {
                dicModel["RoomState"] = "准备中";
            }
            else
            {
                dicModel["RoomState"] = "已打烊";
            }

            dicModel["RoomTotlePrice"] = vm.TopKfPlanModel?.AllPrice;

            //获取文档对象模型
            IOpenDocumentNew openDoc = OpenDocumentFactory.InitOpenDocument(FileToOpen.ListenEnterTwo);
            var commDic = Conn_DB.GetDB().Select(@" select Content from common where InitName = 'ListenEnterSpec'");
            openDoc.LoadFromSample(this, dicModel, openDoc.FilePath, openDoc.SampleFilePath, "res_0", "res_1", new string[] { "res_2" }, new string[] { "res_2" }, null, commDic[0]["Content"].ToString(), 64.0f, 17);

            string printerName = OpenDocumentFactory.GetMatchPrinter(FileToOpen.ListenEnterTwo, openDoc.GetSurfaceName());
            if (!string.IsNullOrEmpty(printerName))
                OpenDocumentFactory.PrintOpenPaper(openDoc.FilePath, FileToOpen.ListenEnterTwo, printerName);
        }

        /// <summary>
        /// 修改定金
        /// </summary>
        public void UpdateChgPriceList()
        {
            SourceRoomPerson.Clear();
            InitRoomPerson();
        }

        public void OnSubmitChgPrice(object obj)
        {
            if (HPay.temp_pay_info == null|| HPay.temp_pay_info.payError) return;
            
            ApiMemberTopupReq apiMemberTopupReq = new ApiMemberTopupReq()
            {
                MemberName = HPay.temp_pay_info.name,
                MemberPhone = HPay.temp_pay_info.mobile,
                MemberIdNumber = HPay.temp_pay_info.idcard,
            };
            //表单验证
            PromptResultTypeEnum promptResult = apiMemberTopupReq.CheckDataForm(new List<string>() { "MainAmt" });
            if (promptResult != PromptResultTypeEnum.AllRight)
            {
                GlobalHelper.Json2ErrReset(new List<JsonErrResetHelper.JsonKeyReset>() { new JsonErrResetHelper.JsonKeyReset(nameof(ApiMemberTopupReq.MemberPhone), nameof(ApiMemberTopupReq.MemberIdNumber)) });
                MessageBoxResult mboxResult = MessageBoxWin.Show($"输入数据{promptResult.GetDisplay()}", "提示", MessageBoxStyleEnum.YesNoCancel);
                if (mboxResult != MessageBoxResult.Cancel)
                {
                    PopChgPrice subWin = null;
                    if (mboxResult == MessageBoxResult.Yes)
                    {
                        subWin = new PopChgPrice(false);
                    }
                    else if (mboxResult == MessageBoxResult.No)
                    {
                        subWin = new PopChgPrice(true);
                    }
                    subWin.ShowDialog();
                }
                return;
            }

            apiMemberTopupReq.OpType = EnumOpType.Openroom;//非常关键的一步……
            apiMemberTopupReq.MainAmt = HPay.temp_pay_info.use_amt;
            if (apiMemberTopupReq.MainAmt < 0)
            {
                MessageBoxWin.Show("输入充值金额需大于0", "提示", MessageBoxStyleEnum.OK);

                return;
            }
            apiMemberTopupReq.PaymentWay = HPay.temp_pay_info.keyNo;
            apiMemberTopupReq.PayNo = HPay.temp_pay_info.payInfo?.no;
            apiMemberTopupReq.Invoice = HPay.temp_pay_info.invoice;
            apiMemberTopupReq.InvoiceTitle = HPay.temp_pay_info.invoiceTitle;
            apiMemberTopupReq.InvoiceTax = HPay.temp_pay_info.invoiceTax;
            apiMemberTopupReq.GiftPercent = HPay.temp_pay_info.GiftPercent;
            apiMemberTopupReq.RoomID = vm.TopRoomIdNow;
            apiMemberTopupReq.RoomName = vm.TopRoomName;
            apiMemberTopupReq.MemberCreate = CommConstant.RoomMemberCreate;
            apiMemberTopupReq.Coupon = HPay.temp_pay_info.Coupon;
            apiMemberTopupReq.IsSplitPay = true;//仅订金支付，不登记会员（其实在后面的OK函数里也会根据amt=0,keyno='S1'推断是否是拆分支付(未应用会员储值)）

            KfMainViewModel.MainVM.ChgAppShow((int)BN_Base.VM.AppShowName.Bird);

            this.IsPopupOpen = false;
            vm.IsPopView = false;
            vm.IsOpenRoomEnable = Visibility.Hidden;
            vm.IsAppToBlack = Visibility.Hidden;
            vm.ShadeAppOpen = false; //关闭PopUp窗口时，关闭遮罩
            this.UpdateChgPriceList();
            var isPaied = HPay.temp_pay_info != null && !HPay.temp_pay_info.payError;
            HPay.temp_pay_info = null;//清空

            if (isPaied) Growl.Info("定金支付成功");
        }

        /// <summary>
        /// 释放房间
        /// </summary>
        public async void OnDelectRoom(object obj)
        {
            if (vm.TopRoomIdNow == null || vm.SourceRoomPlan == null) return;

            var items = vm.SourceRoomPlan.Where(item => item.model.RoomID == vm.TopRoomIdNow.ToString()).ToList();
            var BBA01KfRoomView = await vm.ShowReopenView4(items);//获取的是用户点击释放时面板上的桌号

            string roomId = BBA01KfRoomView.model.RoomID; //获取的是按键上的桌号(每房间号固定显示字段内容)
            string roomName = BBA01KfRoomView.model.Name;

            var dicResult = HttpHelper.Post(BN_Api.CommApi.C_Api_ReopenCancel, new Dictionary<string, object>() { { nameof(ApiReopenCancelReq.MemberPhone), vm.TopRoleInfo.RoomOpenRole.Phone }, { nameof(ApiReopenCancelReq.MemberIdNumber), vm.TopRoleInfo.RoomOpenRole.IdNumber }, { nameof(ApiReopenCancelReq.OpType), nameof(EnumOpType.Openroom) }, { nameof(ApiReopenCancelReq.RoomID), roomId } });

            if (dicResult.GetValueAsBooleanExtension(CommConstant.PostResponseIsSuccessStatus).Extension1AsBoolean != true) return;

            if (dicResult["_role"] as string is var tmpRole && tmpRole != null) SessionInfo.Role = tmpRole; //解析开房角色

            vm.InitSysInfo();
            Growl.Info("当前房间已到期释放成功");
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

            if (vm.TopRoomIdNow != null)
            {
                if (vm.IsCardRedCode == true)
                {
                    MessageBoxWin.Show("插入检测卡/插入开房身份证/拔卡后\n请点击 关键字区域 刷新卡信息", "开房凭证刷新提示", MessageBoxStyleEnum.OK);
                }

                if (!vm.IsRoomCardReady || vm.TopRoomCardViewModel.RfState == vm.chahua)
                {
                    KfRoomCardWriteView kfRoomCardWriteView = new KfRoomCardWriteView("凭证未准备好\n切换了房间/正在读卡/正在使用其他模式\n请点击 关键字区域 刷新卡信息", true, new DateTime(), DateTime.Now);

                    kfRoomCardWriteView.ShowDialog();
                    return;
                }
                else if (vm.TopRoomCardViewModel.RfState == vm.wuka || vm.TopRoomCardViewModel.RfState == vm.card_other)
                {
                    MessageBoxWin.Show("无卡/无开房凭证/别的位置感应器刷卡了", "开房凭证", MessageBoxStyleEnum.OK, "确定");
                    return;
                }
                else if (vm.IsUseFragmentationPayment == true  && staffList.Contains(vm.TopRoomCardViewModel.CardAddr))
                {
                    MessageBoxWin.Show("不可再溅射到拆分付款同会员的房间", "正在拆分付款", MessageBoxStyleEnum.OK, "确定");
                    return;
                }
                var KfRoomCardWriteView = new KfRoomCardWriteView("正在制作开房凭证，请稍等");
                vm.TopRoomCardViewModel.RfInputValue = Users.Idcode;
                var isMakeOK = vm.TopRoomCardViewModel.MakeRoomCard(EnumRoomCardType.RoomCash, true);
                if (isMakeOK == true)
                {
                    SetRoomCard(vm.TopRoomIdNow, vm.TopCardEndTime, vm.TopCardType, vm.TopCardRfid);
                }
                else
                {
                    KfRoomCardModel tmpKfRoomCardModel = new KfRoomCardModel
                    {
                        CancelType = nameof(EnumRoomCardType.MiniRoomCash),
                        Status = CommConstant.RoomCardStatus,
                        Type = CommConstant.MakingRoomCardType,
                        OpID = Users.ID,
                        LoginID =Users.Login,
                        OpName = Users.Name,
                        IsCancel = "否",
                        EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        Operate = "overdue",
                        PrintValue = MyTxtHelper.PrintoutRoomCard( vm.TopRoomName, CommConstant.MakingRoomCardType,"15分钟内有效"),
                        Amount = 0,
                        RoomID = vm.TopRoomIdNow,
                        RfID = vm.TopRoomCardViewModel.RfID,
                        LineID = string.Empty,
                        HashCode = string.Empty,
                        Remark = string.Empty
                    };
                    KfRoomCardMsg.CheckRoomCardCancel(ApiHelper.ExecuteSql(tmpKfRoomCardModel, Method.Insert), null);
                }

                vm.TopRoomCardViewModel.PublicRoomCardIsMake = isMakeOK;
                KfRoomCardWriteView.Close();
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
            foreach (KfPlanViewModel item in vm.SourceRoomPlan)
            {
                item.IsVisRoomMask = Visibility.Hidden;
                item.IsPressedEn = false;

                item.IsLocalPress = false; //清除点击状态
            }

            vm.TopRoomIdNow = roomId;
            vm.TopCardEndTime = endTime;
            vm.TopCardType = type;
            vm.TopCardRfid = rfid;
            vm.TopRfid = rfid;
            string a = "";
            if (vm.TopRoomIdNow != null) a = vm.TopRoomIdNow.ToString();
            var itemFrom = vm.SourceRoomPlan.Where(item => item.model.RoomID == a).FirstOrDefault();


            if (itemFrom != null)
            {
                if (SxAutomatic.IsRunning)
                {
                    vm.TopRoomPlanViewModel.IsVisRoomMask = Visibility.Hidden;
                    vm.TopRoomPlanViewModel.IsPressedEn = false;
                    vm.TopRoomIdNow = null;
                    vm.TopRfid = null;
                    vm.TopRoomCardViewModel.RfState = 0;

                    vm.TopRoomPlanViewModel.IsLocalPress = false; //清除点击状态

                    Growl.Info("当前模式有房间【" + vm.TopRoomPlanViewModel.model.RoomName + "】正在计时，请勿开启其他模式");
                    return;
                }
                else vm.TopRoomPlanViewModel = itemFrom;

                vm.TopRoomPlanViewModel.IsVisRoomMask = Visibility.Visible;
                vm.TopRoomPlanViewModel.IsPressedEn = true;

                vm.TopRoomPlanViewModel.IsLocalPress = true; //修改点击状态 (制作房卡才恢复非默认值)
            }
            else vm.TopRoomPlanViewModel = null;

            vm.IsRoomCardReady = true;

            vm.RfState = 1;

            if (vm.IsUseFragmentationPayment)
            {
                if (vm.TopRoleInfo.RoomOpenRole.SplitCouponUse == 0 || vm.TopRoleInfo.RoomOpenRole.SplitCouponUse == null) vm.RfState = 2;
                else vm.RfState = 1;
            }
            KfMainViewModel.MainVM.ChgAppShow((int)BN_Base.VM.AppShowName.RoomInfo);
        }
    }
}
