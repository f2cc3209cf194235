/*
 * Drives a member-card payment preview: MemberExecute takes a read or typed card value and decides
 * whether GetVIPCardList sends it as a card number or as a card UID. GetVIPCardList asks the BEA01
 * service for the member's cards and runs a chain of eligibility dialogs. It fills VipInfo and
 * SourceVipCard, merges supplier rows into the shared req dictionary's shopDetail list and, for
 * trade code PA1102, works out the amount shown in the view. Each refusal ends the flow by sending
 * a fixed JSON cancel payload through NotifyCompleteWithCallback, while OnClickSubmitFunc sends
 * the serialized view model itself once the entered amount fits the card balance. ShowErrMsg and
 * OnClickNew clear the card state and call StartReadingCard again, so one instance can repeat a
 * lookup.
 */
using BEA01.Common;
using BEA01.Models;
using BCA01.Views;
using BEA01.Iservices;
using BEA01.Views;
using BEA01.Views.CreditReturn;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.MemberCard;
using MessageBoxDlg;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BEA01.ViewModels.CreditReturn
{
    /// <summary>
    /// 会员清算支付预览页VM
    /// </summary>
    public partial class VIPCardPayViewModel : BaseViewModel, IMemberCardExecute
    {
        /// <summary>
        /// Cards kept after GetVIPCardList filters the service list; the chosen card is always
        /// moved to index 0 before VipInfo is taken from it.
        /// </summary>
        private ObservableCollection<VIPCardViewModel> sourceVipCard;
        /// <summary>
        /// 查到的会员卡信息
        /// </summary>
        public ObservableCollection<VIPCardViewModel> SourceVipCard
        {
            get { return sourceVipCard; }
            set
            {
                sourceVipCard = value;
                OnPropertyChanged("SourceVipCard");
            }
        }

        /// <summary>
        /// The backing field is public, and OnClickSubmitFunc reads it directly; writing it
        /// bypasses the VipInfo change notification.
        /// </summary>
        public VIPCardViewModel vipInfo;
        /// <summary>
        /// 会员信息
        /// </summary>
        public VIPCardViewModel VipInfo
        {
            // Holds the card picked from SourceVipCard; the eligibility checks, balance totals and
            // payable amount in GetVIPCardList all read this object.
            get { return vipInfo; }
            set
            {
                vipInfo = value;
                OnPropertyChanged("VipInfo");
            }

        }

        /// <summary>
        /// Only written by the double.TryParse at the end of GetVIPCardList, which targets this
        /// field with out and so skips the TotalMoney setter's change notification.
        /// </summary>
        private double totalMoney = 0.00;
        /// <summary>
        /// 合计金额
        /// </summary>
        public double TotalMoney
        {
            get { return totalMoney; }
            set
            {
                totalMoney = value;
                OnPropertyChanged("TotalMoney");
            }
        }

        private double discMoney = 0.00;
        /// <summary>
        /// 优惠金额
        /// </summary>
        public double DiscMoney
        {
            get { return discMoney; }
            set
            {
                discMoney = value;
                OnPropertyChanged("DiscMoney");
            }
        }

        private double realMoney = 0.00;
        /// <summary>
        /// 应收金额
        /// </summary>
        public double RealMoney
        {
            get { return realMoney; }
            set
            {
                realMoney = value;
                OnPropertyChanged("RealMoney");
            }
        }

        /// <summary>
        /// Set in GetVIPCardList only when the card's unpaidOrderFlag is "0", as cardBalance4Total
        /// plus overdueBalance.
        /// </summary>
        private double unpaidMoney = 0.00;
        /// <summary>
        /// 欠款金额
        /// </summary>
        public double UnpaidMoney
        {
            get { return unpaidMoney; }
            set
            {
                unpaidMoney = value;
                OnPropertyChanged("UnpaidMoney");
            }
        }

        private double paidMoney = 0.00;
        /// <summary>
        /// 已收金额
        /// </summary>
        public double PaidMoney
        {
            get { return paidMoney; }
            set
            {
                paidMoney = value;
                OnPropertyChanged("PaidMoney");
            }
        }

        /// <summary>
        /// ShowErrMsg and OnClickNew clear the backing field directly, so no InputMemberNo change
        /// is raised on those paths; MemberExecute uses the setter.
        /// </summary>
        private string inputMemberNo = null;
        /// <summary>
        /// 输入的会员卡号
        /// </summary>
        public string InputMemberNo
        {
            get { return inputMemberNo; }
            set
            {
                inputMemberNo = value;
                OnPropertyChanged("InputMemberNo");
            }
        }

        /// <summary>
        /// MemberExecute sets this to 0 each time a card value arrives, before the lookup.
        /// </summary>
        private int useType = 0;
        /// <summary>
        /// 会员卡查询模式
        /// 0:卡号
        /// 1:二维码
        /// </summary>
        public int vipUseType
        {
            get { return useType; }
            set
            {
                useType = value;
                OnPropertyChanged("vipUseType");
            }
        }

        /// <summary>
        /// Holds the raw value given to MemberExecute, whichever request field it is later sent in.
        /// </summary>
        private string cardNoOrCardUid;
        /// <summary>
        /// 卡号or卡uid
        /// </summary>
        public string CardNoOrCardUid
        {
            get { return cardNoOrCardUid; }
            set
            {
                cardNoOrCardUid = value;
                OnPropertyChanged("CardNoOrCardUid");
            }
        }


        /// <summary>
        /// Compared as a string: GetVIPCardList sets it to "Visible" once a card is chosen, and
        /// IsShowNewButton turns "Collapsed" into "Visible".
        /// </summary>
        private string isShowItemCount;
        /// <summary>
        /// 是否显示查找到的会员信息下拉
        /// </summary>
        public string IsShowItemCount
        {
            get { return isShowItemCount; }
            set
            {
                isShowItemCount = value;
                OnPropertyChanged("IsShowItemCount");
            }
        }

        /// <summary>
        /// Parsed by MoneyHelper in OnClickSubmitFunc; a non-positive result counts as 0.
        /// </summary>
        private string inputPayMoney = Global.ToMoney(0);
        /// <summary>
        /// 输入的支付金额
        /// </summary>
        public string InputPayMoney
        {
            get { return inputPayMoney; }
            set
            {
                inputPayMoney = value;
                OnPropertyChanged("InputPayMoney");
            }
        }

        private string isShowInputPayMoney;
        /// <summary>
        /// 是否以文本输入形式展示/修改实付支付金额
        /// </summary>
        public string IsShowInputPayMoney
        {
            get { return isShowInputPayMoney; }
            set
            {
                isShowInputPayMoney = value;
                OnPropertyChanged("IsShowInputPayMoney");
            }
        }

        /// <summary>
        /// 是否显示重新查找按钮(仅当查找到会员卡信息后才显示)
        /// </summary>
        public string IsShowNewButton
        {
            // Computed on each read from isShowItemCount; it is "Visible" only when that field is
            // exactly "Collapsed", so the initial null gives "Collapsed". The IsShowItemCount
            // setter raises only its own name, so a binding re-reads this value only when
            // something else prompts it.
            get
            {
                if (isShowItemCount == "Collapsed") return "Visible";
                else return "Collapsed";
            }
        }

        /// <summary>
        /// The view is used directly for mpValue, vipMessage, txttitle and CardInfo, and
        /// OnClickCancelFunc closes the window that hosts it.
        /// </summary>
        private VIPCardPayView cardPayView;
        /// <summary>
        /// 视图对象
        /// </summary>
        public VIPCardPayView view
        {
            get { return cardPayView; }
            set { cardPayView = value; }
        }

        /// <summary>
        /// Created per view model instance; the setter lets another IBEA01Service replace it before
        /// GetVIPCardList or the accounting query runs.
        /// </summary>
        private IBEA01Service service = new BEA01.Iservices.BEA01Service.BEA01Service();
        /// <summary>
        /// BEA01操作服务接口
        /// </summary>
        public IBEA01Service bea01Service
        {
            get { return service; }
            set { service = value; }
        }

        /// <summary>
        /// 输入金额回车命令
        /// </summary>
        public DelegateCommand OnSubmitInputCommand { get; set; }
        /// <summary>
        /// 提交命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public DelegateCommand OnClickCancelCommand { get; set; }
        /// <summary>
        /// 重新查找命令
        /// </summary>
        public DelegateCommand OnClickNewCommand { get; set; }

        /// <summary>
        /// The constructor stores the caller's dictionary object itself, so GetVIPCardList's write
        /// to "shopDetail" is visible to whoever passed it in. Keys read here include
        /// originalHisslip, isNewUser, receivingGoodsProjectBaseObject, settlementData, shopDetail,
        /// payModelTradeCode, payModel, creditDay, hisSource and inputFlag.
        /// </summary>
        private Dictionary<string, object> requestParams = null;
        /// <summary>
        /// 请求参数集合
        /// </summary>
        public Dictionary<string, object> req
        {
            get { return requestParams; }
            set
            {
                requestParams = value;
                OnPropertyChanged("req");
            }
        }

        /// <summary>
        /// Stored from the constructor and not read by the methods shown here.
        /// </summary>
        private object payModelObject = null;
        /// <summary>
        /// payModel
        /// </summary>
        public object payModel
        {
            get { return payModelObject; }
            set { payModelObject = value; }
        }

        private object parentViewModelObject = null;
        /// <summary>
        /// LocalDataViewModel
        /// </summary>
        public object parentViewModel
        {
            get { return parentViewModelObject; }
            set { parentViewModelObject = value; }
        }


        /// <summary>
        /// 构造方法
        /// </summary>
        public VIPCardPayViewModel(VIPCardPayView view, object payModel, Dictionary<string, object> req, object parentViewModel)
        {
            // The view, req and collaborators are assigned before StartReadingCard runs, because a
            // card lookup reads this.req and this.view.
            this.view = view;
            this.req = req;
            this.payModel = payModel;
            this.parentViewModel = parentViewModel;
            this.JoinCommands();
            // Reading starts as soon as the view model is built, so the caller needs no separate
            // start call.
            StartReadingCard();
        }

        /// <summary>
        /// 开始指定的VIP读卡器读会员卡信息
        /// </summary>
        public void StartReadingCard()
        {
            // Hands this view model, which implements IMemberCardExecute, to a new BaseForm.
            try
            {
                BaseForm baseForm = new BaseForm(this);
            }
            catch (Exception ex)
            {
                // Prefers the inner exception's message when there is one, so a wrapped failure
                // shows its underlying cause.
                if (ex.InnerException != null)
                    ShowErrMsg(ex.InnerException.Message.ToString());
                else
                    ShowErrMsg(ex.Message.ToString());
            }
        }





        /// <summary>
        /// 获取会员卡信息
        /// </summary>
        public void GetVIPCardList(string cardno, string cardUid, string phone, string qr)
        {
            // This local req shadows the req property, so everything read from the caller's
            // dictionary below is written as this.req.
            Dictionary<string, object> req = new Dictionary<string, object>();
            // A null originalHisslip is sent as an empty string here, but later lines call
            // ToString on the same entry without that guard.
            req.Add("hisslip", (this.req["originalHisslip"] ?? "").ToString());
            req.Add("exhissl", "");
            req.Add("cardno", cardno);
            req.Add("cardUid", cardUid);
            req.Add("phone", phone);
            // The producer code is the CHAIN entry of the cloud config, again with null mapped to
            // an empty string.
            req.Add("producerCode", (Global.CLOUD_CONFIG["CHAIN"] ?? "").ToString());
            req.Add("qrID", qr);
            Dictionary<string, object> res = this.bea01Service.getVIPCardList(req);
            // Logs the queried card number, phone and QR value together with the whole raw
            // response serialized as JSON.
            Global.pubMthd.ToLog(1, "BEA01.getVIPCardList", "【星辰会员卡信息列表（cardno:" + cardno + ",phone:" + phone + ",qr:" + qr + "）】 result：" + new BN_Utils.Helper.JSONHelper().DataContractJsonSerializerHelper(res, false));
            // An empty response is read as an unactivated card, and the message quotes the
            // FirstTransaction amount from VipConfig.
            if (res.Count <= 0)
            {
                ShowErrMsg("卡还没激活,请到会柜消费今日消费金额达到" + Global.VipConfig["FirstTransaction"].ToString() + "元后返回重刷卡！");
                return;
            }
            else if ((int)ResultCode.Success != int.Parse(res["code"].ToString()))
            {
                // Any code other than ResultCode.Success shows the service's own message and stops
                // the lookup.
                ShowErrMsg(res["message"].ToString());
                return;
            }
            // The payload is a JSON string under "response"; res is replaced by its decoded
            // dictionary, so later reads such as res["note"] use the inner object.
            res = (Dictionary<string, object>)new BN_Utils.Helper.JSONHelper().DataContractJsonDeSerializerHelper(res["response"].ToString(), typeof(Dictionary<string, object>));
            //如果满足条件 提货flag为1的,记录下来
            HoldBillBatchFlagEntity holdBillBatchFlagEntity = (HoldBillBatchFlagEntity)Global._ObjSqlLinker.LinqSelect<HoldBillBatchFlagEntity>().Where(s => s.HoldBillBatchCode.Equals(this.req["originalHisslip"].ToString())).FirstOrDefault<HoldBillBatchFlagEntity>();
            // Looks for an existing flag row for this bill batch; a non-null row is what later
            // tests such as the own-member rule use as the pickup condition.
            List<VIPCardViewModel> vipCardlist = (List<VIPCardViewModel>)new BN_Utils.Helper.JSONHelper().DataContractJsonDeSerializerHelper(res["cardList"].ToString(), typeof(List<VIPCardViewModel>));
            // Takes the phoneVerifyFlag of the first group of main cards (isMain "1"); with no
            // main card the result is null and no flag row is created.
            VIPCardViewModel card = (from qq in vipCardlist
                                     where qq.isMain == "1"
                                     group qq by new
                                     {
                                         qq.phoneVerifyFlag,
                                     } into g
                                     select new VIPCardViewModel
                                     {
                                         phoneVerifyFlag = g.Key.phoneVerifyFlag,
                                     }).FirstOrDefault<VIPCardViewModel>();
            // A flag row is created only when none exists yet and the main card's phoneVerifyFlag
            // is "2", so a repeated lookup for the same batch does not insert a second row.
            if (holdBillBatchFlagEntity == null && card != null && card.phoneVerifyFlag == "2")
            {
                holdBillBatchFlagEntity = new HoldBillBatchFlagEntity()
                {
                    HoldBillBatchCode = this.req["originalHisslip"].ToString(),
                    HoldBillBatchFlag = "1",
                    RecordAt = DateTime.Now,
                    RecordUid = Global.UserCode,
                    RecordName = Global.UserName,
                    SaleDate = DateTime.Now,
                    PoCode = (Global.CLOUD_CONFIG["CHAIN"] ?? "").ToString()
                };
                // Persists the new row through the shared linker, and the local variable now
                // refers to it, so the checks below treat this batch as a pickup.
                Global._ObjSqlLinker.PostEntity(holdBillBatchFlagEntity, Global._ObjSqlLinker.DbType);

            }
            // No cards and note "02" means the member record is missing; the prompt depends on
            // whether this is a pickup for a new user.
            if (vipCardlist.Count == 0 && res["note"].ToString() == "02")
            {
                // Unless both a flag row exists and isNewUser is "1", the operator may cancel (No)
                // or open member authentication (Yes).
                if (holdBillBatchFlagEntity == null || this.req["isNewUser"].ToString() != "1")
                {
                    // Every cancel path in this class serializes the same anonymous object with
                    // associationflag and memberflag and passes the JSON string to
                    // NotifyCompleteWithCallback.
                    MessageBoxRes ret = App.dialogManager.ShowDialog("会员卡信息不存在", MessageBoxButtonType.YesNo);
                    if (ret == MessageBoxRes.No)
                    {
                        base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                        {
                            associationflag = "取消消费",
                            memberflag = "无"
                        }, false));
                        return;
                    }
                    // Opens member authentication modally with the "VIPRecompose" mode;
                    // GetVIPCardList then reaches its end without loading any card.
                    new VIPAuthMethodsView(this, "VIPRecompose", "VIP认证", false).ShowDialog();
                }
                else
                {
                    // For a new-user pickup the flow is reported as interrupted; OK cancels and
                    // Cancel simply leaves the method with nothing loaded.
                    MessageBoxRes ret = App.dialogManager.ShowDialog("会员提货流程中断！！", MessageBoxButtonType.OKCancel);
                    if (ret == MessageBoxRes.OK)
                    {
                        base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                        {
                            associationflag = "取消消费",
                            memberflag = "无"
                        }, false));
                        return;
                    }
                }

            }
            else if (vipCardlist.Count == 0)
            {
                // With no cards and any other note, the note text is shown through ShowErrMsg,
                // which offers a new lookup; a new-user pickup with a flag row falls through
                // silently.
                if (holdBillBatchFlagEntity == null || this.req["isNewUser"].ToString() != "1")
                {
                    ShowErrMsg(res["note"].ToString());
                    return;
                }
            }
            else
            {
                // Keeps only cards whose monthaccapresent, monthamt and monthcapamt are all the
                // string "0", then sorts by isMain descending, so "1" entries come before "0".
                this.SourceVipCard = new ObservableCollection<VIPCardViewModel>(from o in vipCardlist where o.monthaccapresent == "0" && o.monthamt == "0" && o.monthcapamt == "0" orderby o.isMain descending select o);
                // The main card is looked up in the unfiltered list; if the filter dropped it,
                // IndexOf below returns -1 and no swap happens.
                VIPCardViewModel carderrmsg = vipCardlist.Where(s => s.isMain == "1").FirstOrDefault();
                // Every card can be dropped by the monthly filter, in which case the lookup
                // reports the card as missing.
                if (this.SourceVipCard.Count == 0)
                {
                    ShowErrMsg("会员卡信息不存在");
                    return;
                }
                // IndexOf uses the default equality of VIPCardViewModel; here both lists hold the
                // same deserialized instances, so the main card is found when it survived the
                // filter.
                int mainIndex = this.SourceVipCard.IndexOf(carderrmsg);
                if (mainIndex >= 0)
                {
                    // Swaps the first main card into index 0, so VipInfo below is that card even
                    // when several cards have isMain "1".
                    VIPCardViewModel tempsource = this.SourceVipCard[0];
                    this.SourceVipCard[0] = this.SourceVipCard[mainIndex];
                    this.SourceVipCard[mainIndex] = tempsource;
                }
                this.VipInfo = this.SourceVipCard[0];
                // memberFlag "0" together with holdBillBatchFlag "0" means the pickup is already
                // done; OK cancels, while Cancel continues with the checks below.
                if (this.VipInfo.memberFlag == "0" && this.VipInfo.holdBillBatchFlag == "0")
                {
                    string personalWords = "";
                    // The salutation is "先生" when sexFlag is "1"; in every other case it stays
                    // empty.
                    if (this.VipInfo.sexFlag == "1")
                        personalWords = "先生";
                    else if (this.VipInfo.sexFlag == "1")
                        personalWords = "女士";
                    MessageBoxRes ret = App.dialogManager.ShowDialog("会员" + this.VipInfo.cardNo + " " + this.VipInfo.memberName + personalWords + "的提货已完成，请不要重复提货！！！", MessageBoxButtonType.OKCancel);
                    if (ret == MessageBoxRes.OK)
                    {
                        base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                        {
                            associationflag = "取消消费",
                            memberflag = "无"
                        }, false));
                        return;
                    }
                }
                // With a flag row the card must have linkRelation "1"; every path through this
                // branch returns, so the code after it only runs when the else branch ran.
                if (holdBillBatchFlagEntity != null && this.VipInfo.linkRelation != "1")
                {
                    MessageBoxRes ret = App.dialogManager.ShowDialog("会员提货只能绑定本人会员！！", MessageBoxButtonType.OKCancel);
                    if (ret == MessageBoxRes.OK)
                    {
                        base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                        {
                            associationflag = "取消消费",
                            memberflag = "无"
                        }, false));
                        return;
                    }
                    // When the operator keeps going, authentication reopens so another member can
                    // be linked, and this lookup ends.
                    new VIPAuthMethodsView(this, "VIPRecompose", "VIP认证", false).ShowDialog();//关联下会员
                    return;
                }
                else
                {
                    if (this.SourceVipCard.Count > 1)
                    {

                        VIPCardViewModel vipCardViewModel = this.SourceVipCard.FirstOrDefault(x => x.monthaccapresent != "0" || x.monthamt != "0" || x.monthcapamt != "0");
                        if (vipCardViewModel != null)
                        {
                            string msg = "会员(本人" + this.VipInfo.memberName + " " + this.VipInfo.mobile + ")已被关联本月挂失不能使用会员消费！！！";
                            MessageBoxRes ret = App.dialogManager.ShowDialog(msg, MessageBoxButtonType.OKCancel);
                            if (ret == MessageBoxRes.OK)
                            {
                                base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                {
                                    associationflag = "取消消费",
                                    memberflag = "无"
                                }, false));
                                return;
                            }
                        }
                    }
                    // Collects linked cards (not main, memberFlag "0") from the unfiltered list;
                    // only the first one is named in the prompt.
                    List<VIPCardViewModel> members = vipCardlist.Where(x => x.isMain != "1" && x.memberFlag == "0").ToList();
                    if (members.Count > 0)
                    {
                        // Yes keeps the current order; No leads to a second prompt about points
                        // not being transferred.
                        string msg = "是否同时使用关联会员" + members[0].memberName + "the " + members[0].linkRelationCn + " " + members[0].mobile + ")";
                        MessageBoxRes ret = App.dialogManager.ShowDialog(msg, MessageBoxButtonType.YesNo);
                        if (ret == MessageBoxRes.No)
                        {
                            string msg2 = "会员(" + this.VipInfo.memberName + " " + this.VipInfo.mobile + ")积分预积分不转移!!!";
                            MessageBoxRes ret2 = App.dialogManager.ShowDialog(msg2, MessageBoxButtonType.OKCancel);
                            if (ret2 == MessageBoxRes.OK)
                            {
                                // OK on that prompt removes the card at index 0, so the next card
                                // in SourceVipCard becomes VipInfo below.
                                this.SourceVipCard.RemoveAt(0);
                            }
                        }
                    }
                    // Reselected because the removal above may have shifted the list.
                    this.VipInfo = this.SourceVipCard[0];
                    // Marks a card as chosen, which also flips IsShowNewButton to "Collapsed".
                    this.IsShowItemCount = "Visible";
                    // Totals are stored as strings on the card, and later checks parse them back:
                    // cardBalance "100", cardBalance2 "50" and cardBalance3 "0" give
                    // cardBalanceTotal "150".
                    this.VipInfo.cardBalanceTotal = (this.VipInfo.cardBalance.AsToDouble() + this.VipInfo.cardBalance2.AsToDouble() + this.VipInfo.cardBalance3.AsToDouble()).ToString();
                    // The debt total adds cardBalance4, cardBalance5, freebalance and
                    // temporaryFreeBalance; for example "30", "0", "20" and "0" give "50". A value
                    // above 0 later starts the unpaid-settlement dialogs.
                    this.VipInfo.cardBalance4Total = (this.VipInfo.cardBalance4.AsToDouble() + this.VipInfo.cardBalance5.AsToDouble() + this.VipInfo.freebalance.AsToDouble() + this.VipInfo.temporaryFreeBalance.AsToDouble()).ToString();
                }
                // Item checks run only when receiving rows were passed in; the rows with
                // supplierType "1" are compared with the settlement rows with supplierType "2".
                if (this.req.ContainsKey("receivingGoodsProjectBaseObject"))
                {
                    List<Dictionary<string, object>> receivingGoodsProjectBaseObject = (from x in this.req["receivingGoodsProjectBaseObject"] as List<Dictionary<string, object>>
                                                                                        where x.ContainsKey("supplierType") && x["supplierType"].AsToString() == "1"
                                                                                        select x).ToList<Dictionary<string, object>>();
                    List<Dictionary<string, object>> settlementData = (from x in this.req["settlementData"] as List<Dictionary<string, object>>
                                                                       where x.ContainsKey("supplierType") && x["supplierType"].AsToString() == "2"
                                                                       select x).ToList<Dictionary<string, object>>();
                    Dictionary<string, object> configs = Global.VipConfig;
                    if (this.VipInfo.PositionName != null)
                    {
                        // These two position names may not take goods as members; OK cancels,
                        // while Cancel carries on to the whitelist check.
                        if (this.VipInfo.PositionName == "导购" || this.VipInfo.PositionName == "投资客")
                        {
                            MessageBoxRes ret = App.dialogManager.ShowDialog("导购与投资客不允许以会员方式提货", MessageBoxButtonType.OKCancel);
                            if (ret == MessageBoxRes.OK)
                            {
                                base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                {
                                    associationflag = "取消消费",
                                    memberflag = "无"
                                }, false));
                                return;
                            }

                        }
                    }
                    // The whitelist check runs only when VipConfig holds a non-empty VipItemLimit
                    // and the position is set and is neither of the two names above.
                    if (configs.ContainsKey("VipItemLimit") && configs["VipItemLimit"] != null && configs["VipItemLimit"].ToString() != "")
                    {

                        if (this.VipInfo.PositionName != null)
                        {
                            if (this.VipInfo.PositionName != "投资客" && this.VipInfo.PositionName != "导购")
                            {
                                // Only the first whitelist entry's SupplierCode is checked; a card
                                // with no whitelist gives null here, which matches no row below.
                                string vipItemCodechk = this.VipInfo.vipItemWhiteLists.Select(w => w.SupplierCode).FirstOrDefault();

                                // Rows for that supplier must match the whitelist on both itemCode
                                // and itemColumnName; a zero count on either side opens the
                                // refusal prompt.
                                if (receivingGoodsProjectBaseObject.Select(s => s["supplierCode"].ToString()).ToList().Contains(vipItemCodechk) == true)
                                {
                                    IEnumerable<Dictionary<string, object>> files = from f in receivingGoodsProjectBaseObject
                                                                                    where f.ContainsKey("supplierCode") && f["supplierCode"].AsToString() == vipItemCodechk
                                                                                    select f;
                                    // string.Equals(object) is true only when the row's value is a
                                    // string with the same text, so a non-string itemCode never
                                    // matches.
                                    List<Dictionary<string, object>> itemCode = (from s in files
                                                                                 from g in this.VipInfo.vipItemWhiteLists
                                                                                 where g.ItemCode.Equals(s["itemCode"])
                                                                                 select s).ToList<Dictionary<string, object>>();
                                    // The cross join can yield the same row more than once; only
                                    // whether the count is zero matters.
                                    List<Dictionary<string, object>> itemColumnName = (from s in files
                                                                                       from g in this.VipInfo.vipItemWhiteLists
                                                                                       where g.ItemColumnName.Equals(s["itemColumnName"])
                                                                                       select s).ToList<Dictionary<string, object>>();
                                    if (itemCode.Count == 0 || itemColumnName.Count == 0)
                                    {
                                        string msg = "会员卡没有绑定该供应商或该商品不在会员卡指定品类之内！！！";
                                        MessageBoxRes ret = App.dialogManager.ShowDialog(msg, MessageBoxButtonType.OKCancel);
                                        if (ret == MessageBoxRes.OK)
                                        {
                                            base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                            {
                                                associationflag = "取消消费",
                                                memberflag = "无"
                                            }, false));
                                            return;
                                        }

                                    }
                                }
                                // Same two-part whitelist check, this time on the supplierType "2"
                                // settlement rows.
                                if (settlementData.Select(s => s["supplierCode"].ToString()).ToList().Contains(vipItemCodechk) == true)
                                {
                                    IEnumerable<Dictionary<string, object>> filessettle = from f in settlementData
                                                                                          where f.ContainsKey("supplierCode") && f["supplierCode"].AsToString() == vipItemCodechk
                                                                                          select f;
                                    List<Dictionary<string, object>> itemCodesettle = (from s in filessettle
                                                                                       from g in this.VipInfo.vipItemWhiteLists
                                                                                       where g.ItemCode.Equals(s["itemCode"])
                                                                                       select s).ToList<Dictionary<string, object>>();
                                    List<Dictionary<string, object>> itemColumnNamesettle = (from s in filessettle
                                                                                             from g in this.VipInfo.vipItemWhiteLists
                                                                                             where g.ItemColumnName.Equals(s["itemColumnName"])
                                                                                             select s).ToList<Dictionary<string, object>>();
                                    if (itemCodesettle.Count == 0 || itemColumnNamesettle.Count == 0)
                                    {
                                        string msg = "会员卡没有绑定该供应商或该商品不在会员卡指定品类之内！！！";
                                        MessageBoxRes ret = App.dialogManager.ShowDialog(msg, MessageBoxButtonType.OKCancel);
                                        if (ret == MessageBoxRes.OK)
                                        {
                                            base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                            {
                                                associationflag = "取消消费",
                                                memberflag = "无"
                                            }, false));
                                            return;
                                        }

                                    }
                                }
                            }
                        }

                    }
                }
                // unpaidOrderFlag "0" sets UnpaidMoney to debt plus overdue: cardBalance4Total
                // "50" and overdueBalance "20" give 70.
                if (this.VipInfo.unpaidOrderFlag == "0")
                {
                    this.UnpaidMoney = double.Parse(this.VipInfo.cardBalance4Total) + double.Parse(this.VipInfo.overdueBalance);

                }
                // New shop rows for suppliers that shopDetail does not yet hold; they are merged
                // into req["shopDetail"] after both loops.
                List<Dictionary<string, object>> creditShopDetail = new List<Dictionary<string, object>>();
                // Unlike the block above, this reads receivingGoodsProjectBaseObject without first
                // checking that the key exists.
                List<Dictionary<string, object>> receiving = (from x in this.req["receivingGoodsProjectBaseObject"] as List<Dictionary<string, object>>
                                                              where x.ContainsKey("supplierType") && x["supplierType"].AsToString() == "1"
                                                              select x).ToList<Dictionary<string, object>>();
                // foreach already holds the original list's enumerator, so reassigning receiving
                // inside the loop does not change which rows are visited.
                foreach (Dictionary<string, object> d in receiving)
                {
                    receiving = (from s in this.req["receivingGoodsProjectBaseObject"] as List<Dictionary<string, object>>
                                 where s.ContainsKey("supplierType") && s["supplierType"].AsToString() == "1"
                                 select s).ToList<Dictionary<string, object>>();
                    // Finds shopDetail rows for this supplier by comparing supplierCode as text.
                    List<Dictionary<string, object>> shop = (from x in this.req["shopDetail"] as List<Dictionary<string, object>>
                                                             where x.ContainsKey("supplierCode") && x["supplierCode"].AsToString() == d["supplierCode"].AsToString()
                                                             select x).ToList<Dictionary<string, object>>();
                    // A supplier with no shop row gets a new one with zero quantities and amounts,
                    // the CHAIN code as posCode, and accountFlag "20".
                    if (shop.Count == 0)
                    {
                        creditShopDetail.Add(new Dictionary<string, object>
                    {

                        { "supplierCode", d["supplierCode"] },
                        { "supplierName", d["supplierName"] },
                        { "posCode",  Global.CLOUD_CONFIG["CHAIN"] },
                        { "eamCode", "" },
                        { "journalCode", "" },
                        { "createTime", "" },
                        { "receivingTotalQuantity", 0 },
                        { "receivingTotalMoney", 0 },
                        { "sellTotalMoney", 0 },
                        { "sellTotalQuantity", 0 },
                        { "accountFlag", "20" }

                    });
                    }
                    else
                    {
                        // An existing row is reset in place: only the first match is changed,
                        // counters and money fields go to 0, and shieldsID and paymentWayCode are
                        // removed.
                        shop[0]["receivingTotalQuantity"] = 0;
                        shop[0]["receivingTotalMoney"] = 0;
                        shop[0]["sellTotalMoney"] = 0;
                        shop[0]["sellTotalQuantity"] = 0;
                        shop[0]["supplierCode"] = (d["supplierCode"]);
                        shop[0]["PaidMoney"] = 0;
                        shop[0]["CreditMoney"] = 0;
                        shop[0]["OverdueMoney"] = 0;
                        shop[0].Remove("shieldsID");
                        shop[0].Remove("paymentWayCode");
                        shop[0]["supplierName"] = (d["supplierName"]);
                        shop[0]["posCode"] = (Global.CLOUD_CONFIG["CHAIN"]);
                        shop[0]["eamCode"] = "";
                        shop[0]["journalCode"] = "";
                        shop[0]["createTime"] = "";
                        shop[0]["receivingTotalQuantity"] = 0;
                        shop[0]["receivingTotalMoney"] = 0;
                        shop[0]["sellTotalMoney"] = 0;
                        shop[0]["sellTotalQuantity"] = 0;
                        shop[0]["accountFlag"] = "20";
                    }

                }
                // Repeats the same shop-row building for settlement suppliers with supplierType
                // "2".
                List<Dictionary<string, object>> settlementDataSupplier = (from x in this.req["settlementData"] as List<Dictionary<string, object>>
                                                                           where x.ContainsKey("supplierType") && x["supplierType"].AsToString() == "2"
                                                                           select x).ToList<Dictionary<string, object>>();
                // A supplier present in both lists gets its existing shop row reset twice, which
                // gives the same result; with no shop row it gets two new rows, because
                // creditShopDetail is not searched.
                foreach (Dictionary<string, object> d in settlementDataSupplier)
                {
                    settlementDataSupplier = (from s in this.req["settlementData"] as List<Dictionary<string, object>>
                                              where s.ContainsKey("supplierType") && s["supplierType"].AsToString() == "2"
                                              select s).ToList<Dictionary<string, object>>();
                    List<Dictionary<string, object>> shop = (from x in this.req["shopDetail"] as List<Dictionary<string, object>>
                                                             where x.ContainsKey("supplierCode") && x["supplierCode"].AsToString() == d["supplierCode"].AsToString()
                                                             select x).ToList<Dictionary<string, object>>();
                    // Same rule as for receiving suppliers: add a zeroed row with accountFlag "20"
                    // when shopDetail has no row for this supplierCode.
                    if (shop.Count == 0)
                    {
                        creditShopDetail.Add(new Dictionary<string, object>
                        {
                            { "supplierCode", d["supplierCode"] },
                            { "supplierName", d["supplierName"] },
                            { "posCode", Global.CLOUD_CONFIG["CHAIN"] },
                            { "eamCode", "" },
                            { "journalCode", "" },
                            { "createTime", "" },
                            { "receivingTotalQuantity", 0 },
                            { "receivingTotalMoney", 0 },
                            { "sellTotalMoney", 0 },
                            { "sellTotalQuantity", 0 },
                            { "accountFlag", "20" }
                        });
                    }
                    else
                    {
                        // Resets the first matching shop row in place, with the same fields as the
                        // receiving loop.
                        shop[0]["receivingTotalQuantity"] = 0;
                        shop[0]["receivingTotalMoney"] = 0;
                        shop[0]["sellTotalMoney"] = 0;
                        shop[0]["sellTotalQuantity"] = 0;
                        shop[0]["supplierCode"] = (d["supplierCode"]);
                        shop[0]["PaidMoney"] = 0;
                        shop[0]["CreditMoney"] = 0;
                        shop[0]["OverdueMoney"] = 0;
                        shop[0].Remove("shieldsID");
                        shop[0].Remove("paymentWayCode");
                        shop[0]["supplierName"] = (d["supplierName"]);
                        shop[0]["posCode"] = (Global.CLOUD_CONFIG["CHAIN"]);
                        shop[0]["eamCode"] = "";
                        shop[0]["journalCode"] = "";
                        shop[0]["createTime"] = "";
                        shop[0]["receivingTotalQuantity"] = 0;
                        shop[0]["receivingTotalMoney"] = 0;
                        shop[0]["sellTotalMoney"] = 0;
                        shop[0]["sellTotalQuantity"] = 0;
                        shop[0]["accountFlag"] = "20";
                    }


                }
                if ((this.req["shopDetail"] as List<Dictionary<string, object>>) != null)
                {
                    // Union compares dictionaries by reference, so rows changed in place are not
                    // doubled and every new row from creditShopDetail is appended.
                    this.req["shopDetail"] = (this.req["shopDetail"] as List<Dictionary<string, object>>).Union(creditShopDetail).ToList<Dictionary<string, object>>();
                }
                else
                {

                    this.req["shopDetail"] = creditShopDetail;
                }
                // The payable amount and the credit checks are worked out only for trade code
                // PA1102; for other codes the method goes straight to RealMoney.
                if (this.req["payModelTradeCode"].ToString() == "PA1102")
                {
                    // dailyConsumeLimit "0" means the card has already been used today; OK
                    // cancels, while Cancel continues.
                    if (this.VipInfo.dailyConsumeLimit == "0")
                    {
                        string msg = "该会员本日已限刷（已被设定会员当日只能消费一次）！！！";
                        MessageBoxRes ret = App.dialogManager.ShowDialog(msg, MessageBoxButtonType.OKCancel);
                        if (ret == MessageBoxRes.OK)
                        {
                            base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                            {
                                associationflag = "取消消费",
                                memberflag = "无"
                            }, false));
                            return;
                        }

                    }
                    // Reset to 0 first, so branches that do not set it leave 0, and the check
                    // further down then treats the amount as too small unless creditLimit is
                    // nonzero.
                    this.view.mpValue.Set(0.00);
                    this.view.vipMessage.Text = "";
                    // Lists each settlement row as "supplierCode supplierName-itemCode", each line
                    // ended with "\r".
                    foreach (Dictionary<string, object> dictionary in (List<Dictionary<string, object>>)this.req["settlementData"])
                    {
                        var richTextBox2 = this.view.vipMessage;
                        richTextBox2.Text += string.Format("{0} {1}-{2}", dictionary["supplierCode"], dictionary["supplierName"], dictionary["itemCode"]);
                        richTextBox2 = this.view.vipMessage;
                        richTextBox2.Text += "\r";
                    }
                    // Receiving rows are listed with the keys ItemName and ItemCode, which differ
                    // in case from the keys used for settlement rows.
                    foreach (Dictionary<string, object> dictionary2 in (List<Dictionary<string, object>>)this.req["receivingGoodsProjectBaseObject"])
                    {
                        var richTextBox2 = this.view.vipMessage;
                        richTextBox2.Text += string.Format("{0} {1}-{2}", dictionary2["supplierCode"], dictionary2["ItemName"], dictionary2["ItemCode"]);
                        richTextBox2 = this.view.vipMessage;
                        richTextBox2.Text += "\r";
                    }
                    // receiving already holds only supplierType "1" rows, so this is true whenever
                    // any receiving row exists.
                    if (receiving.Where(f => f.ContainsKey("supplierType") && Convert.ToString(f["supplierType"]) == "1").ToList<Dictionary<string, object>>().Count > 0)
                    {
                        // Credit days from TMConfigEntity count only when the row's isNew date, as
                        // a short date string, matches the current UTC date; otherwise the limit
                        // is 0 and the overdue-bill check is skipped.
                        TMConfigEntity tm = Global._ObjSqlLinker.LinqSelect<TMConfigEntity>().FirstOrDefault<TMConfigEntity>();
                        int cardcreditday;
                        if (tm == null)
                        {
                            cardcreditday = 0;
                        }
                        else
                        {
                            DateTime? isNew = tm.isNew;
                            if ((isNew != null ? isNew.GetValueOrDefault() : default(DateTime)).ToShortDateString() == DateTime.UtcNow.ToShortDateString())
                            {
                                cardcreditday = tm.cardCreditDay;
                            }
                            else
                            {
                                cardcreditday = 0;
                            }
                        }
                        int cardcreditdayl = cardcreditday;
                        // A missing creditDay counts as 0; a requested value above
                        // basicCreditDays, for example 10 against 7, opens the over-limit prompt.
                        int num = this.req.ContainsKey("creditDay") ? int.Parse(this.req["creditDay"].ToString()) : 0;
                        if (num > int.Parse(this.VipInfo.basicCreditDays))
                        {
                            MessageBoxRes ret = App.dialogManager.ShowDialog("会员卡" + this.VipInfo.cardNo + ":" + this.VipInfo.mobile + this.VipInfo.memberName + "的批次挂账天数已超限（" + this.VipInfo.basicCreditDays + "天)！！", MessageBoxButtonType.OKCancel);
                            if (ret == MessageBoxRes.OK)
                            {
                                base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                {
                                    associationflag = "取消消费",
                                    memberflag = "无"
                                }, false));
                                return;
                            }
                        }
                        // With a credit-day limit of 3, a hold bill recorded on the 1st gives the
                        // 4th, which is before a UTC today of the 5th, so the bill counts as
                        // overdue.
                        if (cardcreditdayl > 0)
                        {
                            // Hold bills count only when paid by PA0101, CheckFlag2 is "0",
                            // OverdueFlag is not "0" and SourceModel is not "3".
                            IEnumerable<HoldBillEntity> tempholdbill = from e in Global._ObjSqlLinker.LinqSelect<HoldBillEntity>()
                                                                       where e.PaymentWayCode == "PA0101" && e.RecordAt.Value.Date.AddDays((double)cardcreditdayl).Date < DateTime.UtcNow.Date && e.CheckFlag2 == "0" && e.OverdueFlag != "0" && e.SourceModel != "3"
                                                                       select e;
                            IEnumerable<PrepayEntity> tempprepay = from e in Global._ObjSqlLinker.LinqSelect<PrepayEntity>()
                                                                   where e.PaymentWayCode == "PA0101" && e.CreditDate.Value.Date.AddDays((double)cardcreditdayl).Date < DateTime.UtcNow.Date
                                                                   select e;
                            List<Dictionary<string, object>> result = Global._ObjSqlLinker.Query(@"select Summary3, sum(OpenBalance) AS LatestCreditTotalMoney
                                                                                       from posCenterDB.dbo.AccountingBillEntity
                                                                                       where PaymentWayCode = 'PA0101'
                                                                                       and RecordAt < @queryDate
                                                                                       and CheckFlag2 = '0'
                                                                                       and (OpenBalance > 0 
                                                                                       or OpenBalance < 0)
                                                                                       group by Summary3 ", new KeyValuePair<string, object>("@queryDate", DateTime.Now.Date.AddDays((double)(-(double)cardcreditdayl)).Date));
                            // Any such bill opens the prompt; the message quotes the day limit as
                            // set for this login.
                            if (tempholdbill.ToList<HoldBillEntity>().Count<HoldBillEntity>() > 0)
                            {
                                MessageBoxRes ret = App.dialogManager.ShowDialog("会员卡" + this.VipInfo.cardNo + ":" + this.VipInfo.mobile + this.VipInfo.memberName + "存在挂账单已超过挂账天数（" + cardcreditday + "天)(本次登陆设定)！！", MessageBoxButtonType.OKCancel);
                                if (ret == MessageBoxRes.OK)
                                {
                                    base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                    {
                                        associationflag = "取消消费",
                                        memberflag = "无"
                                    }, false));
                                    return;
                                }
                            }
                        }
                    }
                    // A memberCreditFlag starting with "1" means the recharge count is too low; OK
                    // cancels, while Cancel continues.
                    if (this.VipInfo.memberCreditFlag.StartsWith("1"))
                    {
                        MessageBoxRes ret = App.dialogManager.ShowDialog("客户 " + this.VipInfo.memberName + " 充值预计次数不足，请在小程序中先充值后使用。", MessageBoxButtonType.OKCancel);
                        if (ret == MessageBoxRes.OK)
                        {
                            base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                            {
                                associationflag = "取消消费",
                                memberflag = "无"
                            }, false));
                            return;
                        }
                    }
                    // Debt or overdue money above 0 leads to the settlement prompts, and mpValue
                    // stays at the 0 set earlier on this path.
                    if (double.Parse(this.VipInfo.cardBalance4Total) > 0.0 || double.Parse(this.VipInfo.overdueBalance) > 0.0)
                    {
                        // When CanUseBalance is false, both answers leave the method, so RealMoney
                        // is not set on this path.
                        if (!this.VipInfo.CanUseBalance)
                        {
                            MessageBoxRes ret = App.dialogManager.ShowDialog("会员卡" + this.VipInfo.cardNo + ":" + this.VipInfo.mobile + this.VipInfo.memberName + this.VipInfo.personalSalutation + "欠款超限！！", MessageBoxButtonType.OKCancel);
                            if (ret == MessageBoxRes.OK)
                            {
                                base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                {
                                    associationflag = "取消消费",
                                    memberflag = "无"
                                }, false));
                                return;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            // Adds debt and overdue, for example 50 and 20, and formats 70 as
                            // money for the prompt.
                            string temptotalamt = (double.Parse(this.VipInfo.cardBalance4Total) + double.Parse(this.VipInfo.overdueBalance)).AsMoney();
                            string msg = "您有未支付完（" + temptotalamt + "元）的清算单" + this.VipInfo.personalSalutation + "确认继续购物吗？";
                            MessageBoxRes ret = App.dialogManager.ShowDialog(msg, MessageBoxButtonType.YesNo);
                            if (ret == MessageBoxRes.No)
                            {
                                {
                                    base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                    {
                                        associationflag = "取消消费",
                                        memberflag = "无"
                                    }, false));
                                    return;
                                }
                            }
                            else
                            {
                                // After Yes to continue, the operator is advised to settle first;
                                // Yes then OK cancels, and every other answer carries on.
                                MessageBoxRes ret2 = App.dialogManager.ShowDialog("建议您先完成以前的清算后再新开单继续购物！！是否现在去清算单？", MessageBoxButtonType.YesNo);
                                if (ret2 == MessageBoxRes.Yes)
                                {
                                    ret2 = App.dialogManager.ShowDialog("如带清算单，请用清算单会员卡，点击VIP消费页面的【消费】 按页面提示完成。\n  清算后会员消费一般不收现金。", MessageBoxButtonType.OKCancel);
                                    if (ret2 == MessageBoxRes.OK)
                                    {

                                        base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                                        {
                                            associationflag = "取消消费",
                                            memberflag = "无"
                                        }, false));
                                        return;
                                    }
                                }

                            }
                        }

                    }
                    else if (double.Parse(this.VipInfo.creditLimit) != 0.0)
                    {

                        // With a credit line the limit is cardBalance plus cardBalance2 plus
                        // creditBalance, less dailyAmt and monthAmt: 100 + 50 + 200 − 30 − 20 =
                        // 300. A note goes before the listed rows.
                        this.view.mpValue.Set((double.Parse(this.VipInfo.cardBalance) + double.Parse(this.VipInfo.cardBalance2) + double.Parse(this.VipInfo.creditBalance) - double.Parse(this.VipInfo.dailyAmt) - double.Parse(this.VipInfo.monthAmt)).AsMoney());

                        string msg1 = "升级赊销不再受积分预积分影响";
                        var richTextBox2 = this.view.vipMessage;
                        richTextBox2.Text = msg1 + richTextBox2.Text;
                    }
                    else if ((Global.CLOUD_CONFIG["ChkVIPMoneyIgnoreIntegral"] ?? "").ToString() == "Y")
                    {
                        // With ChkVIPMoneyIgnoreIntegral set to "Y", the two balances are added
                        // and multiplied by 0.995: (100 + 100) × 0.995 = 199.
                        this.view.mpValue.Set(((double.Parse(this.VipInfo.cardBalance) + double.Parse(this.VipInfo.cardBalance2)) * 0.995).AsMoney());
                        string msg1 = "门店计算储值额时已忽略积分预积分";
                        var richTextBox2 = this.view.vipMessage;
                        richTextBox2.Text = msg1 + richTextBox2.Text;

                    }
                    else
                    {
                        // Otherwise the limit is cardBalance less today's and this month's spend:
                        // 100 − 30 − 20 = 50, and a negative result is kept as is.
                        this.view.mpValue.Set((double.Parse(this.VipInfo.cardBalance) - double.Parse(this.VipInfo.dailyAmt) - double.Parse(this.VipInfo.monthAmt)).AsMoney());
                    }
                    // Below 0.01 with no credit line is refused, which includes the debt path
                    // where mpValue stayed 0; OK cancels, while Cancel skips the accounting query
                    // below.
                    if (this.view.mpValue.Value.AsToDouble() < 0.01 && double.Parse(this.VipInfo.creditLimit) == 0.0)
                    {
                        MessageBoxRes ret = App.dialogManager.ShowDialog("客户本次会员购物金额不足，请避开积分和预积分使用规则继续会员消费或者等下月再使用会员消费功能。", MessageBoxButtonType.OKCancel);
                        if (ret == MessageBoxRes.OK)
                        {
                            base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                            {
                                associationflag = "取消消费",
                                memberflag = "无"
                            }, false));
                            return;
                        }
                    }
                    else
                    {
                        // Asks for PA0101 accounting rows for this card by card number and UID,
                        // with query scope "02" and supplier type "0".
                        Dictionary<string, object> dictionary3 = new Dictionary<string, object>();
                        dictionary3.Add("queryScope", "02");
                        dictionary3.Add("paymentWayCode", "PA0101");
                        dictionary3.Add("supplierType", "0");
                        dictionary3.Add("cardno", this.VipInfo.cardNo);
                        dictionary3.Add("qrCode", "");
                        dictionary3.Add("cardUid", this.VipInfo.cardUid);
                        Dictionary<string, object> dictionary4 = this.bea01Service.VIPAccountingQuery(dictionary3);
                        List<Dictionary<string, object>> TemplistHoldBill = (List<Dictionary<string, object>>)new BN_Utils.Helper.JSONHelper().DataContractJsonDeSerializerHelper(dictionary4["response"].ToString(), typeof(List<Dictionary<string, object>>));
                        // The title shows the first returned row's totalAmt as money still to pay,
                        // and is cleared when nothing is returned.
                        this.view.txttitle.Text = (TemplistHoldBill.Count > 0) ? "并有清算款(￥" + TemplistHoldBill[0]["totalAmt"].ToString() + ")待付" : "";
                    }
                }
                // Reads TotalMoney from the SourceVipCard entry with the same cardNo as VipInfo; a
                // missing entry gives null, TryParse fails, totalMoney becomes 0 and RealMoney is
                // 0.0.
                this.RealMoney = double.TryParse((from d in this.SourceVipCard
                                                  where d.cardNo == this.VipInfo.cardNo
                                                  select d.TotalMoney).FirstOrDefault<string>(), out this.totalMoney) ? TotalMoney : 0.0;

            }

        }

        /// <summary>
        /// Final check before handing the payment back: the member must be authenticated and the
        /// entered amount must not exceed cardBalance.
        /// </summary>
        public void OnClickSubmitFunc(object obj)
        {
            // Authentication is looked up by the chosen card's qrID in VIPAuthenticationEntity.
            VIPAuthenticationEntity vipAuthenticationEntity = Global._ObjSqlLinker.LinqSelect<VIPAuthenticationEntity>().Where(s => s.qrID.Equals(this.VipInfo.qrID)).FirstOrDefault<VIPAuthenticationEntity>();
            MoneyHelper money = new MoneyHelper();
            // A negative or unparsable amount counts as 0, which never exceeds the balance.
            double dmoney = (money.DoubleMoney(this.InputPayMoney) > 0.0) ? money.DoubleMoney(this.InputPayMoney) : 0.0;
            double dobject = Global.ObjectToDouble(this.vipInfo.cardBalance);
            // With no authentication record the dialog offers only No; that answer cancels, and
            // any other result falls through to the amount check.
            if (vipAuthenticationEntity == null)
            {
                MessageBoxRes ret = App.dialogManager.ShowDialog("昵称为" + this.VipInfo.memberName + this.VipInfo.mobile + "的会员还没认证！！", MessageBoxButtonType.No);
                if (ret == MessageBoxRes.No)
                {
                    base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                    {
                        associationflag = "取消消费",
                        memberflag = "无"
                    }, false));
                    return;
                }
            }
            // Entering "120.00" against a cardBalance of "100" gives 120 > 100, so the shortfall
            // prompt opens; OK cancels and Cancel sends nothing.
            if (dmoney > dobject)
            {
                MessageBoxRes ret = App.dialogManager.ShowDialog("昵称为" + this.VipInfo.memberName + this.VipInfo.mobile + "的会员储值余额不足，不能进行当月的消费金额" + dmoney + "元!!", MessageBoxButtonType.OKCancel);
                if (ret == MessageBoxRes.OK)
                {
                    base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                    {
                        associationflag = "取消消费",
                        memberflag = "无"
                    }, false));
                    return;
                }
            }
            else
            {
                // On success the whole view model is serialized to JSON and passed back, so its
                // public properties form the result.
                base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(this, false));
            }
        }

        /// <summary>
        /// Entry point for a card value: an empty or all-blank value offers a cancel, and any other
        /// value starts the lookup.
        /// </summary>
        public void MemberExecute(string cardUid)
        {
            // Cancel on this prompt leaves the view waiting with no lookup done.
            if ((cardUid == null || cardUid == "") || (cardUid.Trim().Length == 0))
            {
                MessageBoxRes ret = App.dialogManager.ShowDialog("未读到会员卡！请在输入栏手动输入卡号或UID！", MessageBoxButtonType.OKCancel);
                if (ret == MessageBoxRes.OK)
                {
                    base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                    {
                        associationflag = "取消消费",
                        memberflag = "无"
                    }, false));
                    return;
                }
                
               
            }
            else
            {
                // The value is stored and the typed member number cleared before the lookup, so
                // the view shows what was read.
                CardNoOrCardUid = cardUid;
                vipUseType = 0;
                InputMemberNo = "";


                // A value of length 7, 8 or 11 is sent as a card number; for example "1234567"
                // goes in cardno.
                if (cardUid.Length == 7 || cardUid.Length == 11 || cardUid.Length == 8)
                {
                    GetVIPCardList(cardUid, "", "", "");
                }
                else if ((this.req.ContainsKey("hisSource") && (this.req["hisSource"].ToString() == "single" || this.req["hisSource"].ToString() == "group")) || (this.req.ContainsKey("inputFlag") && this.req["inputFlag"].ToString() == "fast"))
                {
                    // hisSource "single" or "group", or inputFlag "fast", also sends the value as
                    // a card number whatever its length.
                    GetVIPCardList(cardUid, "", "", "");
                }
                else if (this.req.ContainsKey("inputFlag") && this.req["payModel"].ToString() == "PA1106")
                {
                    // This test needs an inputFlag key but compares payModel, so payModel "PA1106"
                    // sends a card number only when inputFlag is also present.
                    GetVIPCardList(cardUid, "", "", "");
                }
                else if (this.req.ContainsKey("inputFlag") && this.req["inputFlag"].ToString() == "ZBWF")
                {
                    // inputFlag "ZBWF" sends a card number as well.
                    GetVIPCardList(cardUid, "", "", "");
                }
                else
                {
                    // Every other value goes out as a card UID; a 10-character value with none of
                    // the flags above ends up here.
                    GetVIPCardList("", cardUid, "", "");
                }
            }
        }

        /// <summary>
        /// Offers a new lookup after an error; the question is appended to the message, so callers
        /// pass the message alone.
        /// </summary>
        public void ShowErrMsg(string msg)
        {

            // Yes clears the card state and starts reading again, while No sends the cancel
            // payload.
            MessageBoxRes ret = App.dialogManager.ShowDialog(msg + "是否再查询?", MessageBoxButtonType.YesNo);
            if (ret == MessageBoxRes.Yes)
            {
                // Reopens the port through IDCardHelper before reading, which OnClickNew does not
                // do.
                new IDCardHelper().OpenPort();
                CardNoOrCardUid = "";
                VipInfo = null;
                SourceVipCard = null;
                inputMemberNo = "";
                ((VIPCardPayView)this.view).CardInfo.IsDropDownOpen = true;
                // A new read that throws again comes back here through StartReadingCard's catch,
                // so the prompt repeats until the operator answers No.
                StartReadingCard();
            }
            else
            {
                base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                {
                    associationflag = "取消消费",
                    memberflag = "无"
                }, false));

            }
        }

        /// <summary>
        /// Only payModel "PA1105" reports a cancel before closing; for other pay models the window
        /// closes without a callback.
        /// </summary>
        public void OnClickCancelFunc(object obj)
        {
            if ((req["payModel"].ToString() == "PA1105"))
            {
                base.NotifyCompleteWithCallback((new BN_Utils.Helper.JSONHelper()).DataContractJsonSerializerHelper(new
                {
                    associationflag = "取消消费",
                    memberflag = "无"
                }, false));
            }

            // Closes whichever window hosts the view, on every path through this method.
            Window.GetWindow(((VIPCardPayView)this.view)).Close();

        }

        /// <summary>
        /// Clears the card state and opens the card dropdown before reading again, like
        /// ShowErrMsg's Yes path but without reopening the port.
        /// </summary>
        public void OnClickNew(object obj)
        {
            CardNoOrCardUid = "";
            VipInfo = null;
            SourceVipCard = null;
            inputMemberNo = "";
            ((VIPCardPayView)this.view).CardInfo.IsDropDownOpen = true;
            StartReadingCard();
        }
    }
}
