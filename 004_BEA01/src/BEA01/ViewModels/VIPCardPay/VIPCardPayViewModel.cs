/*
 * Lets a cashier look up a member card and hand the chosen card back to the billing screen through
 * the shared req dictionary. The constructor registers this view model in req, wires the commands
 * and subscribes to the card reader. A swipe (OnCardInsert) or a phone-side call (MemberExecute)
 * goes through GetVIPCardList, which sends a card lookup and then a phone lookup, merges both
 * results, sets per-card visibility flags and fills SourceVipCard. The submit, cancel and continue
 * commands then check that a lookup has produced cards, write VipInfo into req and hide the view.
 * Continue also writes payment-state keys and starts a BalanceViewModel.
 */
using BEA01.Iservices;
using BEA01.Views;
using BEA01.Views.CreditReturn;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.MemberCard;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;

namespace BEA01.ViewModels.VIPCardPay
{
    /// <summary>
    /// 会员卡支付view的viewModel
    /// </summary>
    public class VIPCardPayViewModel:BaseViewModel, IMemberCardExecute
    {
        #region 类级特性
        /// <summary>
        /// Replaced as a whole after each lookup that returns data; the submit, cancel and continue
        /// checks treat null or empty as "no lookup done yet".
        /// </summary>
        private ObservableCollection<VIPCardViewModel> _sourceVipCard;
        public ObservableCollection<VIPCardViewModel> SourceVipCard { get => _sourceVipCard; set => _sourceVipCard = value; }
        /// <summary>
        /// Overwritten for every item while a lookup's results are processed, so after a non-empty
        /// lookup it holds the last card in the merged list unless the view sets it again.
        /// </summary>
        public VIPCardViewModel vipInfo;       //单个会员卡信息实体VipCard
        public VIPCardViewModel VipInfo
        {
            get => vipInfo;
            set => vipInfo = value;
        }

        /// <summary>
        /// Cancel and continue write this back into req as pay_amount.
        /// </summary>
        private double totalMoney = 0;
        private double discMoney = 0;
        private double realMoney = 0;
        private double unpaidMoney = 0;
        private double paidMoney = 0;

        public double TotalMoney
        {
            get => totalMoney;
            set => totalMoney = value;
        }

        public double DiscMoney
        {
            get => discMoney;
            set => discMoney = value;
        }

        public double RealMoney
        {
            get => realMoney;
            set => realMoney = value;
        }

        public double UnpaidMoney
        {
            get => unpaidMoney;
            set => unpaidMoney = value;
        }

        public double PaidMoney
        {
            get => paidMoney;
            set => paidMoney = value;
        }

        private string _inputMemberNo;
        public string InputMemberNo { get => _inputMemberNo;set => _inputMemberNo = value; }
        private int _vipUseType;                       // 1余额 2积分兑换 3优惠券
        public int vipUseType { get => _vipUseType;
            set => _vipUseType = value;
        }
        private string _cardNoOrCardUid = "";          // 用户的手机号内容
        public string CardNoOrCardUid
        {
            get => _cardNoOrCardUid;
            set => _cardNoOrCardUid = value;
        }
        private string _isShowQueryBill = "";              //一单多付 查询账单按钮可见
        public string IsShowQueryBill
        {
            get => _isShowQueryBill;
            set => _isShowQueryBill = value;
        }
        private string _isShowItemCount = "";         //多项目支付 展示商品总数 
        public string IsShowItemCount
        {
            get => _isShowItemCount;
            set => _isShowItemCount = value;
        }
        private string _inputPayMoney = "";          // 输入的支付金额
        public string InputPayMoney
        {
            get => _inputPayMoney;
            set => _inputPayMoney = value;
        }
        private string _isShowInputPayMoney = "";        // 多项目支付  
        public string IsShowInputPayMoney
        {
            get => _isShowInputPayMoney;
            set => _isShowInputPayMoney = value;
        }
        public string IsShowNewButton
        {
            get => "";
        }
        private bool _isBtnEnabled = true;
        public bool IsBtnEnabled { get => _isBtnEnabled; set => _isBtnEnabled = value; }

        /// <summary>
        /// Supplies the Dispatcher used to run UI work and the btnV2Submit button that is disabled
        /// while a card lookup runs.
        /// </summary>
        public VIPCardPayView view { get; set; }
        public IBEA01Service bea01Service { get; set; }
/// <summary>
/// 输入卡号命令
/// </summary>
        #endregion 类级特性
#region Command
        private DelegateCommand _onSubmitInputCommand;              //输入内容后点击提交按钮
        public DelegateCommand OnSubmitInputCommand {
            get => _onSubmitInputCommand; 
            set => _onSubmitInputCommand = value; 
        }
        private DelegateCommand _onClickSubmitCommand;              //点击确定支付时执行命令
        public DelegateCommand OnClickSubmitCommand {
            get => _onClickSubmitCommand; 
            set => _onClickSubmitCommand = value; 
        }
        private DelegateCommand _onClickCancelCommand;              //点击取消支付时执行命令
        public DelegateCommand OnClickCancelCommand {
            get => _onClickCancelCommand; 
            set => _onClickCancelCommand = value; 
        }
        private DelegateCommand _onClickNewCommand;                     //点击继续开单时执行命令
        public DelegateCommand OnClickNewCommand {
            get => _onClickNewCommand; 
            set => _onClickNewCommand = value; 
        }
#endregion Command

#region 参数
        public Dictionary<string, object> req { get; set; }             //支付区传到开单面板界面VM的model
        public object payModel { get; set; }                            //支付区传到会员面板界面VM的model
        public object parentViewModel { get; set; }                     //父级viewModel  
#endregion

#region 构造函数
        /// <summary>
        /// All setup runs in one try block, so a failure part-way leaves the later steps undone and
        /// only shows the "初始化失败" dialog.
        /// </summary>
        public VIPCardPayViewModel(VIPCardPayView view, object payModel, Dictionary<string, object> req ,object parentViewModel)
        {
            try
            {
                this.req = req;
                this.payModel = payModel;
                this.view = view;
                this.parentViewModel = parentViewModel;
                // Dictionary.Add throws if the key is already there, for example when a req that
                // was already used is passed in; the catch then turns this into the init-failure
                // dialog, and the commands and card reader are never set up.
                this.req.Add("VIPCardPayViewUC", this);          //添加会员面板的UC

                #region 初始化命令和参数
                OnSubmitInputCommand = new DelegateCommand(null);
                OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);
                OnClickCancelCommand = new DelegateCommand(OnClickCancelFunc);
                OnClickNewCommand = new DelegateCommand(OnClickNew);
                #endregion 初始化命令和参数
                // Subscribing here ties the card reader's CardInsert event to this instance for
                // the rest of its life.
                StartReadingCard();
                InputMemberNo = req.GetObject("$App.IsDebug").ToString();
            }
            catch(Exception e)
            {
                ShowErrMsg("初始化失败\r\n" + e.Message);
            }
        }

        #endregion 构造函数
#region 关联卡的依赖对象
        // 2.2.依赖 - 关联设备卡的对象
        // 2.2.1 - 读卡(必用)
        private void OnCardInsert(object sender, EventArgs e)
        {
            // Keys start as empty strings so that a card of any type other than 3 still runs a
            // lookup, but with blank card number and UID.
            Dictionary<string, object> _req = new Dictionary<string, object>();
            // Dispatcher.Invoke runs the delegate on the UI thread and waits for it; the lookup
            // has to start there because it touches view controls.
            this.view.Dispatcher.Invoke(delegate
            {
                _req["CardNo"] = "";
                _req["CardUid"] = "";
                _req["PhoneNo"] = "";
               
                // Only type 3 fills CardNo and CardUid; PhoneNo is always empty on this path, so
                // the phone lookup is sent with a blank number.
                if (e.GetObject("$CardInfo.CardType").ToInt() == 3)           //查询刷卡会员信息
                {
                    // 传卡信息 _req， 调用接口返回会员信息 vipInfo「直接在接口赋值」
                    _req["CardNo"] = e.GetString("$CardInfo.CardNo");
                    _req["CardUid"] = e.GetString("$CardInfo.CardUid");
                }
               GetVIPCardList(_req["CardNo"].ToString(), _req["CardUid"].ToString(), _req["PhoneNo"].ToString(), "", 0);
            });
        }

        #endregion  关联卡的依赖对象

#region 功能函数
        #region 读卡获取信息
        public void StartReadingCard()          
        {
            // With no card control in req, reading is skipped without any message and cards can
            // only come in through MemberExecute.
            object memCtrl = req.GetObject("$mainWin.MemberCardCtrl");
            if (memCtrl != null)
            {
                try
                {
                    // The subscribe and the single read request run on the UI thread; an exception
                    // thrown inside, such as a failed cast, is passed back through Invoke to the
                    // catch below.
                    this.view.Dispatcher.Invoke(delegate
                    {
                        ((BN_Utils.Utils.MemberCard.MemberCardCtrl)memCtrl).CardInsert += OnCardInsert;
                        ((BN_Utils.Utils.MemberCard.MemberCardCtrl)memCtrl).ReadHYKCardOnce();
                    });
                }
                catch
                {
                    ShowErrMsg("开启刷卡失败!");
                }
            }
        }
        #endregion 读卡获取信息

        #region 通过是否已选定方案 获取传入的会员卡变量
        /// <param name="cardno">卡号</param>
        /// <param name="cardUid">UID</param>
        /// <param name="phone">电话号</param>
        /// <param name="qr">二维码内容</param>
        /// <param name="type">0微信运行   1通过eid_card查询 2通过eid_memeber查询</param>
        public bool GetVIPCardList(string cardno, string cardUid, string phone, string qr, int type)
        {
            // Disabled until the first (card) lookup answers, whether it succeeds or not, so the
            // user can't submit while the lookup runs.
            this.view.btnV2Submit.IsEnabled = false;
            // Starts the card lookup with drgType 13 and the card number and UID; only inside its
            // success callback is the phone lookup sent, so the two always run one after the
            // other.
            this.Request<object>(ce4135cc23ac23bb01f7f94a1fa7493b.ae798340212f7fde19b6e23d47b5b2f4.ccf43afcccf1255345b303ebccf34f2f, delegate (ResponseResult<object> cardResult)
            {
                this.view.Dispatcher.Invoke(delegate
                {
                    // Re-enabled as soon as the card lookup succeeds, before the phone lookup has
                    // answered.
                    this.view.btnV2Submit.IsEnabled = true;
                });
                // The phone lookup uses drgType 2 and the phone number; its callback can still
                // read cardResult, which lets both results be merged here.
                this.Request<object>(ce4135cc23ac23bb01f7f94a1fa7493b.ae798340212f7fde19b6e23d47b5b2f4.ccf43afcccf1255345b303ebccf34f2f, delegate (ResponseResult<object> phoneResult)
                {
                    // When both results are null, SourceVipCard is left as it was and the previous
                    // list stays on screen.
                    if (cardResult.Value != null || phoneResult.Value != null)
                    {
                        List<VIPCardViewModel> cardList = new List<VIPCardViewModel>();
                        List<object> items = new List<object>();
                        // Only a List<object> value adds items. If one result is non-null but not
                        // a list, items stays empty and SourceVipCard becomes an empty collection.
                        if (cardResult.Value is List<object> cardItems) items.AddRange(cardItems);
                        if (phoneResult.Value is List<object> phoneItems) items.AddRange(phoneItems);
{
                            // Every item is cast to VIPCardViewModel and changed in place before
                            // being added, so the objects in the list are the objects the lookup
                            // returned.
                            foreach (object item in items)
                            {
                                vipInfo = (VIPCardViewModel)item;
                                    // Only the 普通 and 新建 states change visibility flags; for any
                                    // other state the card keeps whatever flags it arrived with.
                                    switch (this.vipInfo.HYKState)        //根据会员卡状态，判断可选的支付方式
                                    {
                                        case VIPCardState.普通:
                                            {
                                                this.vipInfo.IsHYKCardAuthVisibility = Visibility.Visible;
                                            }
                                            break;
                                        // New cards hide the authorisation option, and also hide
                                        // each payment method that has nothing to spend.
                                        case VIPCardState.新建:
                                            {
                                                this.vipInfo.IsHYKCardAuthVisibility = Visibility.Collapsed;
                                                // Both credit values must be zero to hide credit
                                                // pay. Example: Credit1 = 0, Credit2 = 5, Balance =
                                                // 0 keeps credit pay as it was but collapses the
                                                // balance option.
                                                if (this.vipInfo.Credit1 == 0 && this.vipInfo.Credit2 == 0)
                                                {
                                                    this.vipInfo.IsCreditPaysVisibility = Visibility.Collapsed;
                                                }
                                                if (this.vipInfo.Balance == 0)
                                                {
                                                    this.vipInfo.IsBalanceVisibility = Visibility.Collapsed;
                                                }
                                            }
                                            break;
                                        default:
                                            {
                                            }
                                            break;
                                    }

                                    // The masked form replaces the stored value on the card object
                                    // itself, so the unmasked number is no longer held there.
                                    if (vipInfo.PhoneNumStar != null)
                                    {
                                        vipInfo.PhoneNumStar = vipInfo.PhoneNumStar.ToString().ToEncrypted33(3, 4);
                                    }
                               
                                
                                cardList.Add(this.vipInfo);
                            }
                            // A new collection is assigned, not the old one changed in place.
                            SourceVipCard = new ObservableCollection<VIPCardViewModel>(cardList);
                        }
                    }
                }, delegate (Exception ex)
                {
                    this.Log?.Error(ex.Message + "\r\n" + ex.StackTrace);
                    ShowErrMsg(ex.Message);
                }, parameterName: new string[4] { "phoneNumber", "drgType", "anor", "needCheckMachine" }, parameters: new object[4] { phone, 2, null, false });
            }, delegate (Exception e)
            {
                this.Log?.Error(e.Message + "\r\n" + e.StackTrace);
                ShowErrMsg(e.Message);
            }, parameterName: new string[4] { "cardNumber", "drgType", "cardUid", "needCheckMachine" }, parameters: new object[4] { cardno, 13, cardUid, false });
            // The true result does not reflect whether either lookup worked; outcomes come only
            // through the callbacks and error dialogs.
            return true;
        }

        #endregion 调用会员卡信息接口-传入输入值显示

        #region 处理输入-显示内容
        /// <summary>
        /// Checks that a card is available, then puts VipInfo into req and hides the view; the two
        /// payModel branches apply different checks.
        /// </summary>
        public void OnClickSubmitFunc(object obj)
        {
            try
            {
                // With no payModel, a lookup must have run, judged by SourceVipCard not being
                // null, and VipInfo must also be set.
                if (payModel == null)
                {
                    if (Express.IsTrue(SourceVipCard == null))
                    {
                        ShowErrMsg("请先输入查询条件，获取会员信息！");
                        return;
                    }
                    else
                    {
                        if(VipInfo is null)
                        {
                            ShowErrMsg("请先查询并选择会员信息");
                            return;
                        }
                    }
                }
                else
                {
                    // With a payModel, a missing VipInfo is only refused when the list is null or
                    // empty, so a non-empty list with no VipInfo lets a null card be stored in
                    // req.
                    if (VipInfo is null)
                    {
                        if (SourceVipCard == null || SourceVipCard.Count == 0)
                        {
                            ShowErrMsg("请先输入查询条件，获取会员信息！");
                            return;
                        }
                    }
                }
                // The old entry is removed before the new one is written, so later readers of req
                // never see the card from an earlier submit.
                if (req.GetValue("VipInfo") != null)        //将以前的会员卡信息替换成新的会员卡信息
                {
                    req.RemoveKey("VipInfo");
                }
                if (VipInfo!=null)
                {                                           //设置会员卡方案id
                    // Resets MemberPlanID to 0 on the shared card object before it is stored, so
                    // the billing screen receives it with plan id 0.
                    VipInfo.MemberPlanID = 0;
                }
                req.SetValue("VipInfo", VipInfo);           //将选择的方案存进开单面板界面VM  
                // Hiding the view is the last step and runs only after the card has been stored;
                // an exception before it keeps the view open and shows "提交失败".
                view.Visibility = Visibility.Collapsed;
            }
            catch(Exception e)
            {
                ShowErrMsg("提交失败!\r\n" + e.Message);
            }
        }
#endregion 处理输入-显示内容
#region 获取确定支付卡信息
        /// <summary>
        /// 手机刷卡
        /// </summary>
        /// <param name="cardUid"></param>
        public void MemberExecute(string cardUid)
        {
            // Looks up by UID only: the card lookup gets a blank card number, and the phone lookup
            // gets a blank phone number.
            GetVIPCardList("", cardUid, "", "", 0);
        }
        #endregion 获取确定支付卡信息

        #region 错误弹出框
        /// <summary>
        /// Can be called from any thread, because the dialog is created inside Dispatcher.Invoke.
        /// </summary>
        public void ShowErrMsg(string msg)
        {
            // ShowDialog is modal and Invoke waits for it, so the calling code does not go on
            // until the user closes the dialog.
            this.view.Dispatcher.Invoke(delegate
            {
                new MessageBaseDialog(msg, this.req.GetDictionaryAsDynamic("$App.MsgStyle"))
                {
                    Owner = Application.Current.MainWindow
                }.ShowDialog();
            });
        }
        #endregion 错误弹出框

        #region 点击取消
        /// <summary>
        /// Resets the payment keys in req, then stores the card and hides the view just as submit
        /// does, but with is_continue set to "N".
        /// </summary>
        public void OnClickCancelFunc(object obj)
        {
            try
            {
                // These keys are written before the lookup check, so they stay changed even when
                // the check below returns early.
                req.SetValue("amount_type", "0");     //金额状态更改为未支付状态
                req.SetValue("is_continue", "N");     //是否继续开单
                req.SetValue("pay_amount", totalMoney);    //金额全部设置为未支付状态
                req.RemoveKey("payType");        
                req.RemoveKey("authDict");

                // Unlike submit, neither branch checks VipInfo, so a null VipInfo can be stored in
                // req here.
                if (payModel == null)
                {
                    if (Express.IsTrue(SourceVipCard == null))
                    {
                        ShowErrMsg("请先输入查询条件，获取会员信息！");
                        return;
                    }
                }
                else
                {
                    if (SourceVipCard == null || SourceVipCard.Count == 0)
                    {
                        ShowErrMsg("请先输入查询条件，获取会员信息！");
                        return;
                    }
                }
                if (req.GetValue("VipInfo") != null)        //将以前的会员卡信息替换成新的会员卡信息
                {
                    req.RemoveKey("VipInfo");
                }
                if (VipInfo != null)
                {                                           //设置会员卡方案id
                    VipInfo.MemberPlanID = 0;
                }
                req.SetValue("VipInfo", VipInfo);           //将选择的方案存进开单面板界面VM  
                view.Visibility = Visibility.Collapsed;
            }
            catch(Exception e)
            {
                ShowErrMsg("取消支付失败\r\n" + e.Message);
            }
        }

#endregion 点击取消
#region 点击继续开单
        /// <summary>
        /// Async void: an exception after the await is still caught by this try block, but callers
        /// of the command can't wait for it to finish.
        /// </summary>
        public async void OnClickNew(object obj)
        {
            try
            {
                // Created before any check, with a null first argument and the same req, so it
                // sees the keys written below.
                BalanceViewModel balanceViewModel = new BalanceViewModel(null, req);
                req.SetValue("amount_type", "0");     //金额状态更改为未支付状态
                req.SetValue("is_continue", "Y");     //是否继续开单
                req.SetValue("pay_amount", totalMoney);    //金额全部设置为未支付状态
                req.RemoveKey("payType");
                req.RemoveKey("authDict");

                if (payModel == null)
                {
                    if (Express.IsTrue(SourceVipCard == null))
                    {
                        ShowErrMsg("请先输入查询条件，获取会员信息！");
                        return;
                    }
                }
                else
                {
                    if (SourceVipCard == null || SourceVipCard.Count == 0)
                    {
                        ShowErrMsg("请先输入查询条件，获取会员信息！");
                        return;
                    }
                }
                if (req.GetValue("VipInfo") != null)        //将以前的会员卡信息替换成新的会员卡信息
                {
                    req.RemoveKey("VipInfo");
                }
                if (VipInfo != null)
                {                                           //设置会员卡方案id
                    VipInfo.MemberPlanID = 0;
                }
                req.SetValue("VipInfo", VipInfo);           //将选择的方案存进开单面板界面VM  
                // The view is hidden before balancing starts, so a failure in BalanceFunc shows
                // the "继续开单失败" dialog while the view is already collapsed.
                view.Visibility = Visibility.Collapsed;
                int payState = 0;
                // Starts the balance step only after VipInfo and is_continue = "Y" are in req;
                // payState is always 0 here.
                await balanceViewModel.BalanceFunc(44, 0, payState);
            }
            catch(Exception e)
            {
                ShowErrMsg("继续开单失败\r\n" + e.Message);
            }
        }
        #endregion 点击继续开单
#endregion 功能函数
    }
}
