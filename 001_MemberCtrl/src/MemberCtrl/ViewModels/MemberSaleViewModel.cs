/*
 * Runs a WPF screen for selling and topping up member cards. The constructor wires four commands,
 * starts loading payment methods and card types in the background, and defaults the operating
 * staff from the logged-in user. Assigning SelectMemberType fetches that type's recharge rules and
 * opens a modal dialog that fills SelectedRcgModel. Reading a card, either through the reader or
 * by a typed number ending in ".", fills MemberInfo and CardInfo through MemberExecute. The submit
 * command checks that state, builds a CardUpdateRequest from the type, recharge model, totals,
 * payments, items and staff, and sends it through IMemberService. It then refreshes the card,
 * notifies other clients, prints and may register faces.
 */
using BN_Base.Commands;
using BN_Base.SimpleLog;
using BN_Base.ViewModels;
using MemberCtrl.Dto;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Models.Face;
using MemberCtrl.Views;
using BN_Utils.Utils.MemberCard;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Utils.Utils;
using BN_Utils;
using BN_Base.Utils;
using Newtonsoft.Json;

namespace MemberCtrl.ViewModels
{
    public partial class MemberSaleViewModel : BaseViewModel, BN_Utils.Utils.MemberCard.IMemberCardExecute
    {
        #region 成员变量
        /// <summary>
        /// Null while a new member is being issued. MemberExecute sets it after a card lookup, and
        /// a completed sale replaces it with the service result. AsyncFunc and SetMemberRcg branch
        /// on it to tell a new card from an existing one.
        /// </summary>
        private MemberInfoModel _memberInfo;

        /// <summary>
        /// 会员信息
        /// </summary>
        public MemberInfoModel MemberInfo
        {
            get { return _memberInfo; }
            set { _memberInfo = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Set from the looked-up member's card. AsyncFunc compares its CardNo with MemberInfo.Card
        /// before allowing a sale.
        /// </summary>
        private MemberCardModel _cardInfo;

        /// <summary>
        /// 读卡信息
        /// </summary>
        public MemberCardModel CardInfo
        {
            get { return _cardInfo; }
            set { _cardInfo = value; NotifyPropertyChanged(); }
        }


        private string _memberName;

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string MemberName
        {
            get { return _memberName; }
            set
            {
                _memberName = value; NotifyPropertyChanged();

            }
        }


        /// <summary>
        /// AsyncFunc refuses to submit while this is empty. MemberExecute fills it from the found
        /// member.
        /// </summary>
        private string _phone;
        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; NotifyPropertyChanged(); }
        }


        private string _address;

        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; NotifyPropertyChanged(); }
        }


        private string _remark;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Starts true and is cleared after each successful sale.
        /// </summary>
        private bool _isSendMessage = true;

        /// <summary>
        /// 是否发送短信
        /// </summary>
        public bool IsSendMessage
        {
            get { return _isSendMessage; }
            set { _isSendMessage = value; NotifyPropertyChanged(); }
        }


        private string _birth;
        /// <summary>
        /// 生日
        /// </summary>
        public string Birth
        {
            get { return _birth; }
            set { _birth = value; NotifyPropertyChanged(); }
        }


        private bool _isMan = true;

        /// <summary>
        /// 是否男性
        /// </summary>
        public bool IsMan
        {
            get { return _isMan; }
            set { _isMan = value; NotifyPropertyChanged(); }
        }


        private bool _isWoman = true;

        /// <summary>
        /// 是否女性
        /// </summary>
        public bool IsWoman
        {
            get { return _isWoman; }
            set { _isWoman = value; NotifyPropertyChanged(); }
        }


        private string _idCardNo;

        /// <summary>
        /// 身份证号码
        /// </summary>
        public string IdCardNo
        {
            get { return _idCardNo; }
            set { _idCardNo = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// AsyncFunc1 reads this backing field as the key for the typed-number lookup.
        /// MemberExecute sets it to the found card's number.
        /// </summary>
        private string _memberNo;

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string MemberNo
        {
            get { return _memberNo; }
            set { _memberNo = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Holds the uid that was last passed to a successful MemberExecute.
        /// </summary>
        private string _memberCardId;

        /// <summary>
        /// 物理卡号
        /// </summary>
        public string MemberCardId
        {
            get { return _memberCardId; }
            set { _memberCardId = value; NotifyPropertyChanged(); }
        }


        private string _startDate;

        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; NotifyPropertyChanged(); }
        }


        private string _endDate;

        /// <summary>
        /// 结束日期
        /// </summary>
        public string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; NotifyPropertyChanged(); }
        }


        private string _memberTypeName;

        /// <summary>
        /// 卡类型名称
        /// </summary>
        public string MemberTypeName
        {
            get { return _memberTypeName; }
        }


        /// <summary>
        /// Checked only when no member was looked up. MemberExecute resets it to an empty string.
        /// </summary>
        private string _password;

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value; NotifyPropertyChanged();

            }
        }


        private bool _isShowPayInfo = true;

        /// <summary>
        /// 是否显示支付方式
        /// </summary>
        public bool IsShowPayInfo
        {
            get { return _isShowPayInfo; }
            set { _isShowPayInfo = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// A new dialog object is created on each submit in AsyncFunc and passed to the open call.
        /// </summary>
        private object _progressDialog;

        /// <summary>
        /// 加载等待进度
        /// </summary>
        public object ProgressDialog
        {
            get { return _progressDialog; }
            set { _progressDialog = value; NotifyPropertyChanged(); }
        }


        private bool _isShowDiscProgress = true;

        /// <summary>
        /// 显示折扣 修改控件状态
        /// </summary>
        public bool IsShowDiscProgress
        {
            get { return _isShowDiscProgress; }
            set { _isShowDiscProgress = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Cleared after a successful sale so the card-read control is disabled.
        /// </summary>
        private bool _isEnableRead = true;

        /// <summary>
        /// 是否可用 读
        /// </summary>
        public bool IsEnableRead
        {
            get { return _isEnableRead; }
            set { _isEnableRead = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// Holds a WPF visibility name as a string, like the other string flags here.
        /// </summary>
        private string _isShowItems;

        /// <summary>
        /// 是否显示项目列表
        /// </summary>
        public string IsShowItems
        {
            get { return _isShowItems; }
            set
            {
                _isShowItems = value; NotifyPropertyChanged();

            }
        }

        /// <summary>
        /// 是否显示员工卡项目列表
        /// </summary>
        public string IsShowStaff
        {
            get
            {
                // Computed on each read and raises no change notification, so a later change of
                // user role is not pushed to bindings. Role type "2" shows the staff list.
                return BN_Utils.DeviceHelper.User?.Role?.Type == "2" ? "Visible" : "Collapsed";
            }
        }

        /// <summary>
        /// 员工id
        /// </summary>
        private string _staffId;
        /// <summary>
        /// A non-empty value also overwrites StaffName with the same text, while null or empty
        /// leaves the name untouched. Code that sets both must therefore assign StaffName after
        /// StaffId.
        /// </summary>
        public string StaffId
        {
            get { return _staffId; }
            set
            {
                _staffId = value; NotifyPropertyChanged();
                if (!string.IsNullOrEmpty(value))
                {
                    StaffName = value;
                }

            }
        }

        private string _staffNo;
        /// <summary>
        /// 员工编码
        /// </summary>
        public string StaffNo
        {
            get { return _staffNo; }
            set
            {
                _staffNo = value; NotifyPropertyChanged();

            }
        }

        private string _staffName;
        /// <summary>
        /// 员工名称
        /// </summary>
        public string StaffName
        {
            get
            {
                return _staffName;
            }
            set
            {
                _staffName = value; NotifyPropertyChanged();
            }
        }

        


        /// <summary>
        /// ShowGetMember gives each entry a back-reference to this view model.
        /// </summary>
        private ObservableCollection<PaymethodSaleViewModel> _sourcePayMethod;
        /// <summary>
        /// 数据源 支付方式
        /// </summary>
        public ObservableCollection<PaymethodSaleViewModel> SourcePayMethod
        {
            get { return _sourcePayMethod; }
            set { _sourcePayMethod = value; NotifyPropertyChanged(); }
        }


        private ObservableCollection<MemberTypeModel> _sourceMemberType;
        /// <summary>
        /// 数据源 可升级对象
        /// </summary>
        public ObservableCollection<MemberTypeModel> SourceMemberType
        {
            get { return _sourceMemberType; }
            set { _sourceMemberType = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// AsyncFunc sends only the entries whose IsVisibility is "Visible".
        /// </summary>
        private ObservableCollection<MemberItemsViewModel> _sourceItems;

        /// <summary>
        /// 项目列表 天、次、时 列表
        /// </summary>
        public ObservableCollection<MemberItemsViewModel> SourceItems
        {
            get
            {
                return _sourceItems;
            }
            set
            {
                _sourceItems = value; NotifyPropertyChanged();
            }
        }

        private ObservableCollection<MemberAuthViewModel> _sourceAuth;
        /// <summary>
        ///项目列表 单次权限列表
        /// </summary>
        public ObservableCollection<MemberAuthViewModel> SourceAuth
        {
            get
            {
                return _sourceAuth;
            }
            set
            {
                _sourceAuth = value; NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// When this is set at submit time, the visible items are attached to it and sent as the
        /// manual entry instead of as the plain amount list.
        /// </summary>
        private MemberAuthViewModel _selectAuth;

        /// <summary>
        /// 选择的单次权限
        /// </summary>
        public MemberAuthViewModel SelectAuth
        {
            get { return _selectAuth; }
            set { _selectAuth = value; NotifyPropertyChanged(); }
        }

        public DelegateCommand OnClickSubmitCommand { get; set; }
        public DelegateCommand OnListenEnterCommand { get; set; }
        public DelegateCommand OnClickReadingCardCommand { get; set; }
        public DelegateCommand OnSelectStaffCommand { get; set; }
        /// <summary>
        /// 当前会员卡类型 如果值为null 说明此时是一个新卡
        /// </summary>
        private MemberTypeModel _selectMemberType;
        /// <summary>
        /// Every assignment, null included, calls SetMemberRcg. A null value returns there early
        /// and leaves MemberTypeInfo as it was. AsyncFunc refuses to submit while this is null.
        /// </summary>
        public MemberTypeModel SelectMemberType
        {
            get
            {
                return _selectMemberType;
            }
            set
            {
                _selectMemberType = value; NotifyPropertyChanged();
                SetMemberRcg(value);
            }
        }


        /// <summary>
        /// Set from the third tuple item of MemberTypeRcgGive in SetMemberRcg. AsyncFunc copies its
        /// EnableDateType onto the selected type, so it must be loaded before submitting.
        /// </summary>
        private MemberTypeInfoModel _memberTypeInfo;

        /// <summary>
        /// 卡类型的详情
        /// </summary>
        public MemberTypeInfoModel MemberTypeInfo
        {
            get { return _memberTypeInfo; }
            set { _memberTypeInfo = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Chosen in the dialog opened by SetMemberRcg or UpdatePayInfo. AsyncFunc sets its Status
        /// to 1 and checks EnableFaceFlg after the sale.
        /// </summary>
        private RcgGiveModel _selectedRcgModel;

        /// <summary>
        /// 充送 选择的充值模型
        /// </summary>
        public RcgGiveModel SelectedRcgModel
        {
            get { return _selectedRcgModel; }
            set { _selectedRcgModel = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// AsyncFunc treats null as no amount entered and compares Total with the summed payments.
        /// </summary>
        private TotalInfoModel _totalInfo;

        /// <summary>
        /// 总结信息
        /// </summary>
        public TotalInfoModel TotalInfo
        {
            get { return _totalInfo; }
            set { _totalInfo = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Created empty in ShowGetMember. AsyncFunc sums Money across the list and sends it as the
        /// request's payment list.
        /// </summary>
        private ObservableCollection<PayInfoModel> _sourcePayInfo;

        /// <summary>
        /// 支付方式列表
        /// </summary>
        public ObservableCollection<PayInfoModel> SourcePayInfo
        {
            get { return _sourcePayInfo; }
            set { _sourcePayInfo = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Starts as an empty collection so the performance query in AsyncFunc has something to
        /// enumerate. Entries with SelectYj true contribute their Staffcode.
        /// </summary>
        private ObservableCollection<MemberYjStaffViewModel> _sourceYjStaff = new ObservableCollection<MemberYjStaffViewModel>();
        /// <summary>
        /// 业绩员工数据源
        /// </summary>
        public ObservableCollection<MemberYjStaffViewModel> SourceYjStaff
        {
            get { return _sourceYjStaff; }
            set { _sourceYjStaff = value; NotifyPropertyChanged(); }
        }


        private string _staffNotice;

        /// <summary>
        /// 员工提示信息
        /// </summary>
        public string StaffNotice
        {
            get { return _staffNotice; }
            set { _staffNotice = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// If this is null, AsyncFunc creates an empty list through the setter before handing it to
        /// face registration.
        /// </summary>
        private List<MCFaceInfoModel> _faceList;
        /// <summary>
        /// 人脸集合
        /// </summary>
        public List<MCFaceInfoModel> FaceList
        {
            get { return _faceList; }
            set { _faceList = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// 会员卡服务
        /// </summary>
        private IMemberService IMemberService { set; get; } = new MemberService();
        #endregion

        /// <summary>
        /// 视图类
        /// </summary>
        public MemberSaleView view { get; set; } = null;

        /// <summary>
        /// ShowGetMember is async void and is not awaited, so the constructor returns while payment
        /// methods and card types are still loading.
        /// </summary>
        public MemberSaleViewModel(MemberSaleView view)
        {
            this.view = view;
            MemberName = null;

            OnClickSubmitCommand = new DelegateCommand(AsyncFunc);
            OnListenEnterCommand = new DelegateCommand(AsyncFunc1);
            OnClickReadingCardCommand = new DelegateCommand(AsyncFunc2);
            OnSelectStaffCommand = new DelegateCommand(AsyncFunc3);
            InitPay();

            ShowGetMember();

            // Users whose role type is "2" pick a staff member from the list that IsShowStaff
            // shows, so their StaffId stays empty. Everyone else defaults to their own user Id.
            // StaffName is assigned after StaffId because the StaffId setter overwrites the name.
            if (BN_Utils.DeviceHelper.User?.Role?.Type != "2")
                StaffId = BN_Utils.DeviceHelper.User?.Id.ToString();
            StaffNo = BN_Utils.DeviceHelper.User?.Code;
            StaffName = BN_Utils.DeviceHelper.User?.Name;
        }


        /// <summary>
        /// 显示会员面板
        /// </summary>
        async void ShowGetMember()
        {
            // The sources load one after another. An exception at any step is logged and leaves
            // the later sources unset, including SourcePayInfo.
            try
            {
                SourcePayMethod = await AsynPayMethod();
                foreach (var method in SourcePayMethod)
                {
                    // Links each payment method back to this view model.
                    method.viewModel = this;
                }
                SourceMemberType = await AsynMemberType();
                SourcePayInfo = new ObservableCollection<PayInfoModel>();
            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }


        #region 网络请求AsynAction开头方法

        /// <summary>
        /// 结算开卡
        /// </summary>
        /// <returns></returns>
        async void AsyncFunc(object d)
        {
            // Validation runs in a fixed order: card type, phone, matching card, password for a
            // new member, recharge model, then total. Each failure shows a warning and returns.
            // Returns that happen after the progress dialog opens still pass through the finally
            // block, which closes it.
            try
            {
                if (this.SelectMemberType == null)
                {
                    ShowHandyControl.Growl.Warning("请选择会员卡类型账户");
                    return;
                }
                else
                    SelectMemberType.EnableDateType = MemberTypeInfo.EnableDateType;

                if (string.IsNullOrEmpty(this.Phone))
                {
                    ShowHandyControl.Growl.Warning("请输入会员手机号");
                    return;
                }

                //加载中
                ProgressDialog = ControlHelper.CreateProgressDialog();
                await LibCommonHelper.View_OpenAsync(ProgressDialog);

                //当旧卡，并读卡了 且我们的卡号和从本地读出来的卡号不一致 提示请输入正确的会员卡
                if (MemberInfo != null && CardInfo != null)
                {
                    if (MemberInfo.Card != null)
                    {
                        // For an existing member with a card read, a card number that differs from
                        // the reader's blocks the sale unless the selected type is physical.
                        if (MemberInfo.Card.CardNo != CardInfo.CardNo && !SelectMemberType.IsPhysical)
                        {
                            ShowHandyControl.Growl.Warning("请放入会员卡");
                            return;
                        }
                    }
                }
                //新卡才需要密码
                if (MemberInfo == null)
                {
                    // A password is required only when no member was looked up.
                    if (string.IsNullOrEmpty(this.Password))
                    {
                        ShowHandyControl.Growl.Warning("请输入密码");

                        return;
                    }
                }
                //余额 必填 >0
                if (this.SelectedRcgModel == null)
                {
                    ShowHandyControl.Growl.Warning("请选择充值模型!");

                    return;
                }

                if (this.TotalInfo == null)
                {
                    ShowHandyControl.Growl.Warning("请输入充值金额!(最少1)");
                    return;
                }

                // Types with marketing open the coupon container and stop here, so the sale does
                // not continue in this call.
                if (this.SelectMemberType.HasMarketing)
                {
                    ShowElectricCouponContainer();
                    return;
                }

                if (this.MemberInfo != null)
                    this.SelectMemberType.AllowModify = this.MemberInfo.Card.AllowModify;

                // 扫码/刷卡收款: 未付的金额记入该支付方式
                if (d is PayInfoModel scan)
                    AddPay(scan.TypeName, scan.TypeNo, Unpaid(scan.TypeName));

                // The sum is taken after any scanned payment is added, so that amount counts
                // toward the check below.
                var pay = 0m;

                pay = this.SourcePayInfo.Sum(r => r.Money);
                // A shortfall of up to 0.01 is allowed. With a Total of 100.00, payments of 99.995
                // pass (difference -0.005) and 99.98 is rejected (difference -0.02). Overpayment
                // is accepted.
                if (pay - this.TotalInfo.Total < -0.01m)
                {
                    ShowHandyControl.Growl.Warning("充值时,支付总额,必须大于或等于给予总额!");


                    return;
                }

                // Marks the chosen recharge model with status 1 before it goes into the request.
                this.SelectedRcgModel.Status = 1;
                // First carries the looked-up member, or a newly built one when no card was read.
                // UserId is the operating staff id.
                CardUpdateRequest cardUpdate = new CardUpdateRequest() 
                {
                    Pare = this.SelectMemberType,
                    Rcg = this.SelectedRcgModel,
                    Info = this.TotalInfo,
                    Pay = this.SourcePayInfo.ToList(),
                    First = this.MemberInfo ?? NewMemberInfo(),
                    UserId = this.StaffId,
                    Password = this.Password
                };

                // Only visible items are sent. If a single-use auth is selected, the items are
                // attached to it and sent as Manual; otherwise they go as Amount. If no items are
                // visible, neither field is set.
                if (this.SourceItems != null)
                {
                    var items = this.SourceItems.Where(r => r.IsVisibility == "Visible");
                    if (items.Count() > 0)
                    {
                        if (this.SelectAuth != null)
                        {
                            this.SelectAuth.AuthAmount = items.ToList();
                            cardUpdate.Manual = this.SelectAuth;
                        }
                        else
                        {
                            cardUpdate.Amount = items.ToList();
                        }
                    }
                }

                // 业绩
                var perArrayData = this.SourceYjStaff.ToList().Where(x => x.SelectYj == true).Select(x => { return x.Staffcode; }).ToList();
                // Joins the operating staff id with the codes of the selected performance staff.
                // StaffId "12" with codes "A01" and "A02" gives "12,A01,A02". With no staff
                // selected it gives "12,".
                cardUpdate.StaffPerformance = string.Format("{0},{1}", this.StaffId, string.Join(",", perArrayData));

                // 非现金: 由收款界面 (扫码/刷卡) 带上支付方式售卡, 未收款时不售卡
                if (!PaySale(cardUpdate, out PayInfoRes paid))
                    return;

                // PaySale must succeed first. Its payment result goes to the service with the
                // request, and the returned member replaces the current one.
                var queryMemberData = await IMemberService.MemberUpdate(cardUpdate, paid);


                this.MemberInfo = queryMemberData;
                this.CardInfo = this.MemberInfo.Card;


                // After a sale, reading is disabled and the SMS flag is cleared.
                this.IsEnableRead = false;

                // An empty update id is sent when the service returned nothing. The other two
                // arguments are passed unchanged.
                string updateNo = queryMemberData != null ? queryMemberData.UpdateId : "";
                BN_Utils.FirstClient.SendUpdate(Contants.PARE_ID, 1411, updateNo);

                this.IsSendMessage = false;        // 发送短信 
                // Printing receives the request and the refreshed member.
                OnPrintingAsync(cardUpdate, MemberInfo);
                // Face registration runs only when the recharge model's flag is "1". It uses the
                // returned card's number.
                if (this.SelectedRcgModel.EnableFaceFlg == "1")
                {
                    Bll.App.mcApp.CtrlFaceCtrl.Register(view, this.CardInfo?.cardNo, this.FaceList ??= new List<MCFaceInfoModel>());
                }
            }
            catch (Exception ex)
            {
                // Errors from the service or any step above are logged without a warning to the
                // user.
                ex.Log();
            }
            finally
            {
                await LibCommonHelper.View_CloseAsync();
            }
        }

        /// <summary>
        /// 回显支付信息，旧卡充值需要计算额外赠送
        /// </summary>
        /// <param name="info"></param>
        public void UpdatePayInfo(PayInfoRes info)
        {
            // Opens the same recharge selection dialog as SetMemberRcg, seeded with the recharge
            // and got amounts from the payment result. ShowDialog blocks until the dialog closes.
            SelectRcgGiveView _selectRcgGiveView = new SelectRcgGiveView();

            System.Windows.Window _window = _selectRcgGiveView;
            _window.Title = "选择充值充送";
            _window.Height = 450; _window.Width = 1000;
            _window.WindowStyle = System.Windows.WindowStyle.ToolWindow;
            _window.ResizeMode = ResizeMode.NoResize;
            _window.AllowsTransparency = false;
            _window.Opacity = 1;
            _window.Content = _selectRcgGiveView.Content;
            _window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            _selectRcgGiveView.OwnKeepWindow = _window;

            _selectRcgGiveView.QuerySelectId(info.recharge, null, info.got);

            _window.ShowDialog();

            // Cancelling leaves SelectedRcgModel unchanged.
            if (_selectRcgGiveView.IsCancel)
                return;

            this.SelectedRcgModel = _selectRcgGiveView.Selected;
            // Selected is the same object that SelectedRcgModel now holds, so the Extra amount is
            // visible through the property. It is set after the change notification has already
            // fired.
            _selectRcgGiveView.Selected.Extra = info.Extra;
        }

        #endregion

        #region 页面事件click

        /// <summary>
        /// 充值充送
        /// </summary>
        async void SetMemberRcg(MemberTypeModel member)
        {
            try
            {

                // This method is called from the SelectMemberType setter. Because it is async
                // void, the setter returns once the first await starts, and the dialog appears
                // afterwards.
                if (member == null)
                    return;

                // In the returned tuple, the first two items seed the dialog and the third is the
                // type detail stored in MemberTypeInfo.
                var res = await IMemberService.MemberTypeRcgGive(member.Id, 1);
                this.MemberTypeInfo = res.Item3;



                SelectRcgGiveView _selectRcgGiveView = new SelectRcgGiveView();

                System.Windows.Window _window = _selectRcgGiveView;
                _window.Title = "选择充值充送";
                _window.Height = 450; _window.Width = 1000;
                _window.WindowStyle = System.Windows.WindowStyle.ToolWindow;
                _window.ResizeMode = ResizeMode.NoResize;
                _window.AllowsTransparency = false;
                _window.Opacity = 1;
                _window.Content = _selectRcgGiveView.Content;
                _window.Owner = view;
                _window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                _selectRcgGiveView.masterViewModel = new SelectRcgGiveViewModel(_selectRcgGiveView);
                _selectRcgGiveView.OwnKeepWindow = _window;

                var isUpdate = false;
                // isUpdate is true only for an existing member whose card is already of the
                // selected type.
                if (this.MemberInfo != null)
                {
                    if (this.MemberInfo.Card != null)
                    {
                        if (this.MemberInfo.Card.TypeId == SelectMemberType.Id)
                        {
                            isUpdate = true;
                        }
                    }
                }

                //旧卡同类型充值需要算上额外赠送
                decimal recharge = isUpdate ? this.MemberInfo.Card.TotalAmount + this.MemberInfo.Card.ExtraAmount : 0;

                // For a same-type top-up, the recharge base is the card's total plus extra amount,
                // so 500 and 50 give 550. A new card or a different type starts at 0, and the
                // third and sixth recharge options are disabled.
                if (!isUpdate) _selectRcgGiveView.rdoRcgGive3.IsEnabled = _selectRcgGiveView.rdoRcgGive6.IsEnabled = false;
                _selectRcgGiveView.QuerySelectId(recharge, res.Item1, res.Item2);

                _window.ShowDialog();

                // Cancelling keeps whatever SelectedRcgModel held before.
                if (_selectRcgGiveView.IsCancel)
                    return;
                var info = _selectRcgGiveView.Selected;
                this.SelectedRcgModel = info;
            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }


        /// <summary>
        /// 目标编号，升级或续费的文本框回车键,以.结尾读取 
        /// </summary>
        /// <param name="d"></param>
        async void AsyncFunc1(object d)
        {
            // The command parameter is expected to be a KeyboardDevice whose target is a TextBox.
            var o = (d as KeyboardDevice).Target as TextBox;
            string key = _memberNo;
            ReadHelper.ReadCallback(key, s =>
            {
                // Only input that ends in "." and has more than one character triggers a lookup.
                // Replace strips every dot, so "12.34." is looked up as "1234" and written back as
                // "1234.".
                if (s.EndsWith(".") && s.Length > 1)
                {
                    s = s.Replace(".", "");

                    //如果结果中有小数点跳出logic里面的，加上小数点让底层处理
                    o.Text = s + ".";
                    MemberExecute(s);
                }
            });
        }


        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="d"></param>
        async void AsyncFunc2(object d)
        {
            try
            {

                // Without a working reader, the command stops with a warning.
                if (!MemberCardOriginExcute.IsHardWareEnable())
                {
                    ShowHandyControl.Growl.Warning("读卡器通讯失败！");
                    return;
                }


                // Registers this view model as the reader's receiver before starting the read, so
                // the result comes back to it through IMemberCardExecute.
                MemberCardOriginExcute.SetMemberCardExecuteDelegate(this);
                MemberCardOriginExcute.Excute();

            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }



        /// <summary>
        /// 选择跟单员
        /// </summary>
        /// <param name="d"></param>
        async void AsyncFunc3(object d)
        {
            var o = (d as KeyboardDevice).Target as TextBox;
            KeyDownMC(o, MCPageEnum.Staff, (r) =>
            {
                // Skips the update once the text box's dispatcher has started shutting down.
                if (!o.Dispatcher.HasShutdownStarted)
                {
                    {
                        try
                        {
                            // An empty result clears the text box, staff number and staff name,
                            // and leaves StaffId as it was.
                            if (r.IsNull())
                            {
                                o.Text = string.Empty;
                                this.StaffNo = StaffName = string.Empty;
                                return;
                            }
                            var StaffInfo = r;
                            this.StaffNo = StaffInfo.no;
                            this.StaffName = StaffInfo.name;
                            // StaffId is taken from the staff number.
                            this.StaffId = StaffInfo.no;
                        }
                        catch (Exception ex)
                        {
                            ex.Log();
                        }
                    }
                }
            });
        }

        #endregion

        #region 外部调用

        /// <summary>
        /// 会跳转到会员主页的方法均不能调用此方法
        /// </summary>
        /// <param name="cardUid">物理卡号</param>
        public void MemberExecute(string cardUid)
        {
            // Member and card state is cleared before the lookup, so a missing member or a failed
            // query leaves those fields empty.
            CardInfo = null;
            MemberInfo = null;
            TotalInfo = null;
            Password = string.Empty;
            MemberNo = null;
            MemberCardId = null;
            MemberName = null;
            StartDate = EndDate = null;

            HandleTypeInfo result = null;


            try
            {
                {
                    // Chooses query type 0 or 1 from RC's result for a predicate that checks
                    // whether the first character is "@". An empty uid throws in Substring and
                    // ends up in the warning below.
                    var type = IIFHelper.RC<int>(cardUid.Substring(0, 1), x => { return x.Equals("@"); }) ? 0 : 1;
                    // The lookup runs synchronously on the calling thread.
                    result = IMemberService.QueryMemberByCard(cardUid, type);

                    var MemberInfoSave = result?.MemberInfo;

                    if (null == MemberInfoSave)
                    {

                        ShowHandyControl.Growl.Warning("会员信息不存在");
                        return;
                    }
                    MemberInfo = MemberInfoSave;
                    CardInfo = MemberInfoSave.Card;
                    MemberNo = CardInfo?.cardNo;
                    MemberCardId = cardUid;
                    MemberName = MemberInfoSave.memberName;
                    Phone = MemberInfoSave.phone;
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user as their message and are not logged.
                ShowHandyControl.Growl.Warning(ex.Message);
                return;
            }
        }


        #endregion

        #region 内部调用



        /// <summary>
        /// 选中权限
        /// </summary>
        /// <param name="parameter"></param>
        void SelectChange(MemberAuthViewModel parameter)
        {
            try
            {


            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }


        /// <summary>
        /// 显示错误信息，清空读卡信息
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Clears the read card, the member, and the identity and date fields so no earlier
            // card stays on screen.
            CardInfo = null;
            MemberInfo = null;


            MemberName = Phone = IdCardNo = MemberNo = MemberCardId = StartDate = EndDate = null;


            this.MemberInfo = null;
        }     

        /// <summary>
        /// 通知权益页面获取权益数据
        /// </summary>
        void NotifyTypePackge()
        {
        }

        void AddEvents()
        {
        }


        #endregion


        #region 可变类初始值


        /// <summary>
        /// 支付方式
        /// </summary>
        static async Task<ObservableCollection<PaymethodSaleViewModel>> AsynPayMethod()
        {
            // The service call runs on the thread pool. The collection is built there and returned
            // when the task completes.
            ObservableCollection<PaymethodSaleViewModel> source = null;
            await Task.Run(() =>
            {
                LibCommonHelper.UtilityLog("支付方式读取");

                {

                    // Entries are ordered by the service's PayMethod value.
                    var list = new MemberService().GetPaymentMethods(null).OrderBy(r => r.PayMethod);
                    List<PaymethodSaleViewModel> sources = new List<PaymethodSaleViewModel>();
                    foreach (var it in list)
                    {
                        PaymethodSaleViewModel method = new PaymethodSaleViewModel();
                        method.PayId = it.Pay2Id.ToString();
                        // A PayMethod that does not convert falls back to 66. The resulting number
                        // indexes ServePayaMethods for the display name.
                        int payMethod = ConvertToHelper.TryToInt(it.PayMethod, 66);
                        method.PayName = Contants.ServePayaMethods[payMethod];
                        method.PayMethod = payMethod;
                        // Service flags are mapped to visibility names and state labels.
                        // IdentityControl "是" shows the account number, Status 0 reads as enabled,
                        // and ShowIdentity 1 shows the name.
                        method.IsAccountNo = it.IdentityControl == "是" ? "Visible" : "Hidden";
                        method.Remark = "无";
                        method.State = it.Status == 0 ? "启用" : "停用";
                        method.IsShowName = it.ShowIdentity == 1 ? "Visible" : "Collapsed";
                        sources.Add(method);
                    }
                    // Logs the full mapped list as JSON.
                    LibCommonHelper.UtilityLog(JsonConvert.SerializeObject(sources));
                    source = new ObservableCollection<PaymethodSaleViewModel>(sources);
                }


            });
            return source;
        }


        /// <summary>
        /// 卡类型
        /// </summary>
        /// <returns></returns>
        static async Task<ObservableCollection<MemberTypeModel>> AsynMemberType()
        {
            ObservableCollection<MemberTypeModel> source = null;
            await Task.Run(() =>
            {
                LibCommonHelper.UtilityLog("卡类型读取");

                {
                    // The filter accepts every type.
                    Func<MemberTypeModel, bool> fwhere = r => 1 == 1;

                    // A null service result or a null typelist yields an empty collection.
                    var list = (new MemberService().GetMemberTypeList()?.typelist ?? new List<MemberTypeModel>()).Where(fwhere);
                    source = new ObservableCollection<MemberTypeModel>(list);
                }

            });
            return source;
        }
        #endregion
    }
}
