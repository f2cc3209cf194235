/*
 * Drives the member recharge dialog: it loads face groups, card types and pay methods at
 * construction, looks up a member by card number or phone, and then validates and submits a
 * recharge. Keyboard input reaches GetMemberInfo through OnSubmitInputMethod, while MemberExecute
 * fills CardNo from a card UID. On submit, OnPayWayMethod checks SourcePayInfo against TotalInfo
 * and SelectedRcgModel. It passes a cash entry at the head of SourcePayInfo to GetPayResult and
 * turns the other entries into PayItems. It then sends one request, either to the member service
 * or through PayRecharge. IsEnable is switched off while work runs and on again after a failure,
 * and background work reaches the UI through the view's Dispatcher.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.MemberCard;
using MemberCtrl.Dto;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Models.Face;
using BN_Base.Utils;
using MemberCtrl.Utils;
using MemberCtrl.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Utility.Tool.Controls.CustomMessageBox;
using BN_Utils;
using DialogResult = System.Windows.MessageBoxResult;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    public partial class MemberRechargeViewModel : BaseViewModel, IMemberCardExecute
    {
        private ObservableCollection<MemberCardInfoViewModel> sourceMemberInfo;
        public ObservableCollection<MemberCardInfoViewModel> SourceMemberInfo
        {
            get { return sourceMemberInfo; }
            set { sourceMemberInfo = value; DoPropertyChanged("SourceMemberInfo"); }
        }


        private ObservableCollection<PayMethodModel> sourcePayMethod;
        public ObservableCollection<PayMethodModel> SourcePayMethod
        {
            get { return sourcePayMethod; }
            set { sourcePayMethod = value; DoPropertyChanged("SourcePayMethod"); }
        }


        private ObservableCollection<PayInfoModel> sourcePayInfo;
        public ObservableCollection<PayInfoModel> SourcePayInfo
        {
            get { return sourcePayInfo; }
            set { sourcePayInfo = value; DoPropertyChanged("SourcePayInfo"); }
        }

        private ObservableCollection<MemberItemsViewModel> sourceItems;
        public ObservableCollection<MemberItemsViewModel> SourceItems
        {
            get { return sourceItems; }
            set { sourceItems = value; DoPropertyChanged("SourceItems"); }
        }

        private MemberCardInfoViewModel selectItem;
        public MemberCardInfoViewModel SelectItem
        {
            get { return selectItem; }
            set
            {
                selectItem = value; DoPropertyChanged("SelectItem");
                // A card type that carries a staff id hands that staff to SetStaffToCp; choosing
                // none, or one without a staff id, empties the staff list and notice so no earlier
                // staff stays shown.
                if (SelectItem != null && !string.IsNullOrEmpty(SelectItem.StaffId))
                {
                    SetStaffToCp(SelectItem.StaffId.ToInt());
                }
                else
                {
                    if (SourceYjStaff != null)
                    {
                        SourceYjStaff.Clear();
                    }
                    StaffNotice = "";
                }
            }
        }

        private ObservableCollection<MemberAuthViewModel> sourceAuth;

        public ObservableCollection<MemberAuthViewModel> SourceAuth
        {
            get { return sourceAuth; }
            set { sourceAuth = value; DoPropertyChanged("SourceAuth"); }
        }


        private MemberAuthViewModel selectAuth;

        public MemberAuthViewModel SelectAuth
        {
            get { return selectAuth; }
            set
            {
                selectAuth = value; DoPropertyChanged("SelectAuth");
                // Only a selection whose AuthList has entries reaches GetAuthSuccessEvent.
                if (selectAuth != null && selectAuth.AuthList.Count > 0)
                {
                    GetAuthSuccessEvent(selectAuth);
                }
            }
        }

        private TotalInfoModel totalInfo;
        public TotalInfoModel TotalInfo
        {
            get { return totalInfo; }
            set { totalInfo = value; DoPropertyChanged("TotalInfo"); }
        }

        /// <summary>
        /// Recharge rule in force; SetMemberRcg fills it from the newest enabled rule of the card
        /// type, a null value blocks submission, and its EnableFaceFlg is rewritten on submit.
        /// </summary>
        private RcgGiveModel selectedRcgModel;
        public RcgGiveModel SelectedRcgModel
        {
            get { return selectedRcgModel; }
            set { selectedRcgModel = value; DoPropertyChanged("SelectedRcgModel"); }
        }

        private string inputMemberNo;
        public string InputMemberNo
        {
            get { return inputMemberNo; }
            set { inputMemberNo = value; DoPropertyChanged("InputMemberNo"); }
        }


        /// <summary>
        /// True means InputText is read as a phone number and false as a card number;
        /// OnSelectInputWayMethod switches it and OnSubmitInputMethod picks the lookup code from
        /// it.
        /// </summary>
        private bool isPhoneNo = true;

        /// <summary>
        /// 手机会员
        /// </summary>
        public bool IsPhoneNo
        {
            get { return isPhoneNo; }
            set { isPhoneNo = value; DoPropertyChanged("IsPhoneNo"); }
        }

        private string inputText;

        public string InputText
        {
            get { return inputText; }
            set { inputText = value; DoPropertyChanged("InputText"); }
        }


        /// <summary>
        /// 项目菜单
        /// </summary>
        private string isShowItems;

        public string IsShowItems
        {
            get { return isShowItems; }
            set { isShowItems = value; DoPropertyChanged("IsShowItems"); }
        }


        private bool isShowPayInfo = true;

        public bool IsShowPayInfo
        {
            get { return isShowPayInfo; }
            set { isShowPayInfo = value; DoPropertyChanged("IsShowPayInfo"); }
        }

        private string isShowDetail;

        public string IsShowDetail
        {
            get { return isShowDetail; }
            set { isShowDetail = value; DoPropertyChanged("IsShowDetail"); }
        }

        private string staffId;

        public string StaffId
        {
            get { return staffId; }
            set { staffId = value; DoPropertyChanged("StaffId"); }
        }

        private string staffNo;

        public string StaffNo
        {
            get { return staffNo; }
            set { staffNo = value; DoPropertyChanged("StaffNo"); }
        }

        private string staffName;

        public string StaffName
        {
            get { return staffName; }
            set { staffName = value; DoPropertyChanged("StaffName"); }
        }

        private string cardNo;

        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; DoPropertyChanged("CardNo"); }
        }


        private string cardPhone;

        public string CardPhone
        {
            get { return cardPhone; }
            set { cardPhone = value; DoPropertyChanged("CardPhone"); }
        }


        private string cardUid;

        public string CardUid
        {
            get { return cardUid; }
            set { cardUid = value; DoPropertyChanged("CardUid"); }
        }


        /// <summary>
        /// 服务员
        /// </summary>
        public string IsShowStaff
        {
            // Read from GlobalData on every get, without change notification; the value "1" makes
            // a sales staff entry mandatory in OnPayWayMethod.
            get { return GlobalData.IsOpenStaff; }
        }

        /// <summary>
        /// 持续
        /// </summary>
        private bool isEnable;

        /// <summary>
        /// Turned off when a lookup or submission starts, and on again when MemberExecute finishes
        /// or a recharge fails.
        /// </summary>
        public bool IsEnable
        {
            get { return isEnable; }
            set { isEnable = value; DoPropertyChanged("IsEnable"); }
        }

        private string staffNotice;

        public string StaffNotice
        {
            get { return staffNotice; }
            set { staffNotice = value; DoPropertyChanged("StaffNotice"); }
        }


        private ObservableCollection<MemberYjStaffViewModel> sourceYjStaff;

        public ObservableCollection<MemberYjStaffViewModel> SourceYjStaff
        {
            get { return sourceYjStaff; }
            set { sourceYjStaff = value; DoPropertyChanged("SourceYjStaff"); }
        }

        private List<MCFaceInfoModel> faceList;

        /// <summary>
        /// Raises no change notification; after a successful recharge with the face flag it is
        /// passed to face registration, replaced by an empty list if still null.
        /// </summary>
        public List<MCFaceInfoModel> FaceList
        {
            get { return faceList; }
            set { faceList = value; }
        }

        public DelegateCommand OnSelectInputWayCommand { get; set; }
        public DelegateCommand OnSubmitInputCommand { get; set; }
        public DelegateCommand OnClickSubmitCommand { get; set; }
        public DelegateCommand OnChangeMemberRcgCommand { get; set; }
        public DelegateCommand OnSelectStaffCommand { get; set; }

        /// <summary>
        /// 会员服务
        /// </summary>
        private IMemberService _memberService;
        /// <summary>
        /// Creates a MemberService on first use unless one was assigned through the setter.
        /// </summary>
        IMemberService mySrv
        {
            get { if (_memberService == null) { _memberService = new MemberService(); } return _memberService; }
            set { _memberService = value; }
        }

        public MemberRechargeView view { get; set; }

        #region 窗口构造函数

        /// <summary>
        /// A non-empty cardNo is stored first so the background lookup below searches by that card
        /// number.
        /// </summary>
        public MemberRechargeViewModel(MemberRechargeView view, string cardNo = null)
        {
            if (!string.IsNullOrEmpty(cardNo))
            {
                this.CardNo = cardNo;
            }

            this.view = view;
            OnSelectInputWayCommand = new DelegateCommand(OnSelectInputWayMethod);
            OnSubmitInputCommand = new DelegateCommand(OnSubmitInputMethod);
            OnSelectStaffCommand = new DelegateCommand(OnSelectStaffMethod);
            OnClickSubmitCommand = new DelegateCommand(OnPayWayMethod);
            // Requests face group data before the card types and pay methods are bound.
            GetCardCache();
            OnChangeMemberRcgCommand = new DelegateCommand(OnSelectRcgType);
            //卡类型
            SourceMemberInfo = GlobalData.MemberCardType;
            // Needs at least one card type: the first is marked used and selected, which runs the
            // SelectItem staff logic.
            SourceMemberInfo[0].IsUsed = true;
            SelectItem = SourceMemberInfo[0];
            //充值方式
            SourcePayMethod = GlobalData.MemberPayMethod;
            // Clears any selection left on the pay methods and then selects the first, so exactly
            // one starts selected; the list must not be empty.
            foreach (var x in SourcePayMethod)
            {
                x.IsSelected = false;
            }
            SourcePayMethod[0].IsSelected = true;

            // Runs the member lookup on a worker thread, so the constructor returns before it
            // completes: code 1 with the given card number, otherwise code 0.
            Task.Factory.StartNew(() =>
            {
                if (!string.IsNullOrEmpty(CardNo))
                {
                    GetMemberInfo(1, CardNo);
                }
                else
                {
                    GetMemberInfo(0);
                }
            });
        }
        #endregion

        #region 界面控件事件

        /// <summary>
        /// 输入方式
        /// </summary>
        /// <param name="d"></param>
        private void OnSelectInputWayMethod(object d)
        {
            InputText = "";
            // The argument "0" switches to card-number input and any other value to phone input;
            // the old text is cleared either way.
            if (d.ToString() == "0")
            {
                IsPhoneNo = false;
            }
            else
            {
                IsPhoneNo = true;
            }
        }

        /// <summary>
        /// 键盘输入
        /// </summary>
        /// <param name="d"></param>
        private void OnSubmitInputMethod(object d)
        {
            try
            {
                // Empty input does nothing; otherwise the button is disabled and the staff notice
                // and staff list are reset before the lookup.
                if (string.IsNullOrEmpty(InputText))
                    return;

                this.IsEnable = false;
                StaffNotice = "";
                SourceYjStaff = null;
                // Argument "1" asks for member info (code 5 by phone, 1 by card) and "2" for
                // recharge info (code 2 in both modes); other values send no request.
                var operationType = d.ToString();
                if (IsPhoneNo)
                {
                    if (operationType == "1")
                    {
                        GetMemberInfo(5, InputText);/*根据手机号获取会员信息*/
                    }
                    if (operationType == "2")
                    {
                        GetMemberInfo(2, InputText);/*根据手机号获取充值信息*/
                    }

                }
                else
                {
                    if (operationType == "1")
                    {
                        GetMemberInfo(1, InputText);/*根据卡号获取会员信息*/
                    }
                    if (operationType == "2")
                    {
                        GetMemberInfo(2, InputText);/*根据卡号获取充值信息*/
                    }
                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="d"></param>
        private void OnPayWayMethod(object d)
        {
            // Checks run in a fixed order, and each failing check shows one message and returns
            // before IsEnable changes or anything is sent; ToMIs runs first, as UpdatePayInfo also
            // runs it after an amount changes.
            TotalInfo.ToMIs();

            if (this.SelectedRcgModel == null)
            {
                ECusMessageBox.Show("请选择会员等级", "友情提示");
                return;
            }

            // With OffMoney at or below zero, a payment made only in cash may go on, while any
            // other type is refused: OffMoney 0 with one cash entry passes this check, and
            // OffMoney 0 with a card entry does not.
            if (TotalInfo.OffMoney <= 0 && SourcePayInfo.Any(m => m.TypeName != "现金"))
            {
                ECusMessageBox.Show("受赠金额为0,不需要发起支付", "温馨提示");
                return;
            }

            if (SourcePayInfo.Count == 0)
            {
                ECusMessageBox.Show("请选择支付方式并输入金额", "温馨提示");
                return;
            }

            // Once past this check the list is known to be non-empty with every amount positive,
            // so SourcePayInfo[0] below exists.
            if (SourcePayInfo.Any(m => m.Amont <= 0))
            {
                ECusMessageBox.Show("存在支付金额小于等于0的支付方式!", "温馨提示");
                return;
            }
            if (string.IsNullOrEmpty(CardNo))
            {
                ECusMessageBox.Show("请先获取会员卡号!", "温馨提示");
                return;
            }

            // Staff is required only when IsShowStaff is "1"; an empty StaffId is then sent as
            // "0".
            if (string.IsNullOrEmpty(this.StaffNo) && this.IsShowStaff == "1")
            {
                ECusMessageBox.Show("请先设置销售人员!", "温馨提示");
                return;
            }
            if (string.IsNullOrEmpty(this.StaffId))
            {
                this.StaffId = "0";
            }

            var itemsStr = new List<PayItems>();
            // Deferred query: it is enumerated again for the loop and for FirstOrDefault, and each
            // use reads SourcePayInfo as it is at that moment.
            var payStrList = SourcePayInfo.Where(x => x.Amont > 0 && x.TypeName != "现金");

            //现金
            if (SourcePayInfo[0].Amont > 0 && SourcePayInfo[0].TypeName == "现金")
            {
                PayInfoRes payInfo = new PayInfoRes();
                payInfo.Amount = SourcePayInfo[0].Amont;
                payInfo.Auth_Code = "";
                payInfo.Name = SourcePayInfo[0].TypeName;
                payInfo.PayType = SourcePayInfo[0].TypeNo.ToInt();
                payInfo.RelationOrderId = "";
                payInfo.RelationTradeId = "";
                GetPayResult(payInfo);
            }
            //发起扣款
            foreach (var item in payStrList)
            {
                // Each non-cash entry becomes a PayItems whose Amount is in cents as text: 12.5
                // becomes 1250 and then "1250".
                PayItems itemsTemp = new PayItems();

                itemsTemp.PayType = item.TypeNo.ToInt();


                itemsTemp.Amount = (item.Amont * 100).ToInt() + "";
                itemsTemp.AuthCode = "";

                EnumHelper.Enum_AuthStatus status = new EnumHelper.Enum_AuthStatus();
                // The pay type picks a fixed AuthCode; types outside the listed cases keep the
                // empty AuthCode set above.
                switch (itemsTemp.PayType)
                {
                    case 2:
                        itemsTemp.AuthCode = "11";
                        status = EnumHelper.Enum_AuthStatus.YHK;
                        break;
                    case 3: itemsTemp.AuthCode = "12"; status = EnumHelper.Enum_AuthStatus.WX; break;
                    case 4: itemsTemp.AuthCode = "13"; status = EnumHelper.Enum_AuthStatus.ALIPAY; break;
                    case 5: itemsTemp.AuthCode = "14"; status = EnumHelper.Enum_AuthStatus.MEMBERCARD; break;
                    case 7: itemsTemp.AuthCode = "16"; status = EnumHelper.Enum_AuthStatus.UNIONPAY; break;
                    case 8: itemsTemp.AuthCode = "17"; status = EnumHelper.Enum_AuthStatus.THIRDPAYCODE; break;
                    case 9: itemsTemp.AuthCode = "18"; status = EnumHelper.Enum_AuthStatus.COUPONS; break;
                    case 10: itemsTemp.AuthCode = "19"; status = EnumHelper.Enum_AuthStatus.ONLINE; break;
                    default:
                        break;
                }
                // RecogTime is the current time as Unix milliseconds.
                itemsTemp.RecogTime = EnumHelper.DateTimeToUnixTimestampMsec(DateTime.Now);
                itemsTemp.IsCloseOutTradeNo = true;
                itemsStr.Add(itemsTemp);
            }

            if (d != null && d.ToString() == "0" && SourcePayInfo[0].Amont == 0)
            {
                if (itemsStr.Count <= 0)
                {
                    //不考虑没发起支付
                    ECusMessageBox.Show("支付方式为0");
                    return;
                }
            }
            this.IsEnable = false;

            // Data falls back to CardNo only when InputMemberNo is null; GoodItem is the JSON of
            // the PayItems list, or an empty string when there are none; DataType comes from the
            // command argument.
            CardTypeInfo model = new CardTypeInfo()
            {
                Discount = TotalInfo.DisCountRate.ToDouble(),
                OffAmount = TotalInfo.OffMoney.ToDouble(),
                BookAmount = TotalInfo.RealMoney.ToDouble(),
                FaceValue = TotalInfo.FaceValue.ToDouble(),
                CardFee = 0,
                CardTypeId = SelectItem.CardType.ToString(),
                CardTypeName = SelectItem.CardTypeName,
                Data = InputMemberNo ?? CardNo,
                DataType = d.ToString().ToInt(),
                GoodItem = itemsStr.Count > 0 ? JsonConvert.SerializeObject(itemsStr) : "",
                SellerID = this.StaffId,
                noteID = SelectedRcgModel.RcgId,
                FaceFlag = this.SelectedRcgModel.EnableFaceFlg == "1",
            };
            // A face flag of "1" is cleared to "0" after FaceFlag captured it, so the serialized
            // ruleInfo carries "0" while cardInfo carries FaceFlag true; other values pass
            // unchanged.
            this.SelectedRcgModel.EnableFaceFlg = this.SelectedRcgModel.EnableFaceFlg == "1" ? "0" : this.SelectedRcgModel.EnableFaceFlg;
            var argsTemp = new Dictionary<string, object>();
            argsTemp.Add("cardInfo", JsonConvert.SerializeObject(model));
            argsTemp.Add("extra", "");
            argsTemp.Add("ruleInfo", JsonConvert.SerializeObject(SelectedRcgModel));
            argsTemp.Add("oper", "");
            //非现金: 由收款界面带上支付方式充值
            var payWay = payStrList.FirstOrDefault();
            var res = payWay == null ? mySrv.Member_Recharge(argsTemp) : PayRecharge(argsTemp, payWay);

            if (res.IsSuccess)
            {
                this.IsEnable = false;
                ECusMessageBox.Show("充值成功");
                // Face registration runs only when the rule had its face flag set, and it runs
                // before the dialog closes with OK.
                if (model.FaceFlag)
                {
                    Bll.App.mcApp.CtrlFaceCtrl.Register(view, CardNo, FaceList ??= new List<MCFaceInfoModel>());
                }
                if (view != null)
                {
                    view.Result = DialogResult.OK;
                    view.Close();

                }
            }
            else
            {
                // A failed recharge re-enables input so the user can retry, and the service
                // message is shown through the Dispatcher.
                this.IsEnable = true;
                ShowErrMsg(res.msg);
            }
        }

        #endregion

        #region 读取提交数据
        /// <summary>
        /// 刷新支付概览
        /// </summary>
        /// <param name="info"></param>
        public void UpdatePayInfo(PayInfoRes info)
        {
            // Matches the entry whose TypeNo equals the pay type as text; TypeId is 1-based, so
            // TypeId "3" clears ChargePay[2] before the new amount is written; with no match only
            // ToMIs runs.
            var model = SourcePayInfo.Where(m => m.TypeNo == info.PayType.ToString()).FirstOrDefault();
            if (model != null)
            {
                TotalInfo.ChargePay[model.TypeId.ToInt() - 1] = null;
                model.Amont = info.Amount;
            }
            TotalInfo.ToMIs();
        }
        /// <summary>
        /// 查询等级优惠方案成功事件
        /// </summary>
        /// <param name="typeId"></param>
        private void SetMemberRcg(string typeId)
        {
            // Keeps the rules of this card type with IsUse "1", newest ModifyDate first, so the
            // newest becomes the default and is marked selected; with none, SelectedRcgModel is
            // null and OnPayWayMethod refuses to submit.
            var memGiveList = GlobalData.MemberRcgGive.Where(m => m.CardTypeId == typeId && m.IsUse == "1").OrderByDescending(m => m.ModifyDate).ToList();
            SourceItems = new ObservableCollection<MemberItemsViewModel>(memGiveList);

            if (SourceItems.Count > 0)
            {
                SelectedRcgModel = SourceItems[0].ToM<RcgGiveModel>();
                SourceItems[0].IsSelected = true;
            }
            else
            {
                SelectedRcgModel = null;
            }
        }
        #endregion

        #region 会员方法

        /// <summary>
        /// 会员登记 - 发卡
        /// </summary>
        /// <param name="cardUid"></param>
        public async void MemberExecute(string cardUid)
        {
            // Runs the card lookup on a worker thread; IsEnable is switched through the view's
            // Dispatcher and set back to true whether the lookup succeeds or fails.
            await Task.Run(() =>
            {
                view.Dispatcher.Invoke(() => IsEnable = false);
                // A successful lookup stores both the returned card number and the UID that was
                // read; a failure keeps the previous CardNo and shows the service's error text.
                var res = mySrv.GetCardNo(cardUid);
                if (res.IsSuccess)
                {
                    this.CardNo = res.no;
                    this.CardUid = cardUid;
                    LogHelper.Info("会员卡查询返回成功:" + this.CardNo);
                }
                else
                {
                    ShowErrMsg(res.errorMsg + "==msg:" + res.msg);
                    LogHelper.Info("会员卡查询返回失败:" + res.msg);
                }
                view.Dispatcher.Invoke(() => IsEnable = true);
            });
        }

        /// <summary>
        /// 设置员工
        /// </summary>
        /// <param name="no"></param>
        /// <param name="name"></param>
        /// <param name="id"></param>
        private void SetSalesInfo(string no, string name, string id)
        {
            // These values feed the StaffNo check at submit and the SellerID sent with the
            // recharge.
            this.StaffNo = no;
            this.StaffName = name;
            this.StaffId = id;
        }


        private void GetAuthSuccessEvent(MemberAuthViewModel d)
        {
            if (SelectAuth != null)
            {
                // Clears IsSelected on the current SelectAuth, which the setter has already set to
                // d.
                SelectAuth.IsSelected = false;
            }

        }

        private void ShowErrMsg(string msg)
        {
            // Marshals to the view's UI thread so it can be called from MemberExecute's worker
            // thread; Invoke blocks the caller until the delegate returns.
            view.Dispatcher.Invoke(() => ECusMessageBox.Show(msg, "温馨提示"));
        }
        #endregion

        #region 读取缓存 - 人脸
        /// <summary>
        /// 读取缓存
        /// </summary>
        private void GetCardCache()
        {
            // Only face group data is loaded here.
            GetFaceInfo();
        }

        /// <summary>
        /// 用户组信息
        /// </summary>
        private void GetFaceInfo()
        {
            // Passes each face group's code, as an integer, to GetGroupRes.
            GlobalData.FaceGroupList.Iterator(v =>
            {
                GetGroupRes(v.GroupCode.ToInt());
            });
        }
        #endregion
    }
}
