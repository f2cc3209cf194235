/*
 * Wraps one VIP card record for binding: the constructor copies the card number, name, phone,
 * visit count, balance and item counts into properties, picks colours and a status icon from the
 * card's status code, and builds the right-click menu. Each menu entry pairs an operation view
 * model with a window id and is added only when that model's isVisble check passes. MemberType,
 * StoreName and Remark are read straight from the stored record, while the other values are copied
 * once. The setters here raise no change notification, so bound views will not see later
 * assignments through them.
 */
using BEA01.Models;
using MemberCtrl.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.CreditReturn;
using BEA01.ViewModels.VIPCardPay;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Common;
using MessageBoxDlg;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using static System.FormattableString;


namespace BEA01.ViewModels.CreditReturn
{
    public partial class VIPCardViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing record for MemberType, StoreName and Remark, which read it on every get;
        /// replacing it through vipCardInfo changes those three but not the values the constructor
        /// copied.
        /// </summary>
        private VIPCardInfo _vipCardInfo;

        private ObservableCollection<VIPItemCountModel> _sourceItemCounts;

        private string _memberno;

        private string _memberName;

        private string _tel;

        /// <summary>
        /// Only assigned for status "03", so StatusIcon stays null for every other card.
        /// </summary>
        private string _statusIcon;

        private string _backColor;

        private string _foreColor;

        /// <summary>
        /// Filled once by the constructor; holds up to six entries, or none if every visibility
        /// check fails.
        /// </summary>
        private ObservableCollection<MouseRightMenuViewModel> _sourceMouseRightMenu;

        private DelegateCommand _onSelectVipItemCommand;

        /// <summary>
        /// Set from the constructor's first argument.
        /// </summary>
        private VIPCardPayViewModel _vipViewModel;

        public VIPCardInfo vipCardInfo
        {
            get { return _vipCardInfo; }
            set { _vipCardInfo = value; }
        }

        public ObservableCollection<VIPItemCountModel> SourceItemCounts
        {
            get { return _sourceItemCounts; }
            set { _sourceItemCounts = value; }
        }

        public string MemberNo
        {
            get { return _memberno; }
            set { _memberno = value; }
        }


        public string MemberName
        {
            get { return _memberName; }
            set { _memberName = value; }
        }

        public string Phone
        {
            get { return _tel; }
            set { _tel = value; }
        }

        public string MemberType => _vipCardInfo.MEMBERTYPE;

        public string StoreName => _vipCardInfo.STORENAME;

        /// <summary>
        /// 余额
        /// </summary>
        public double MemberBalance
        {
            set;
            get;
        }

        public string MemberCount { set; get; }

        /// <summary>
        /// 状态
        /// </summary>
        public string StatusIcon => _statusIcon;

        public string BackColor
        {
            set
            {
                _backColor = value;
            }
            get
            {
                return _backColor;
            }
        }

        public string ForeColor
        {
            set
            {
                _foreColor = value;
            }
            get
            {
                return _foreColor;
            }
        }

        public string Remark => _vipCardInfo.MEMBERCARDREMARK;

        public ObservableCollection<MouseRightMenuViewModel> SourceMouseRightMenu
        {
            get { return _sourceMouseRightMenu; }
            set { _sourceMouseRightMenu = value; }
        }

        public DelegateCommand OnSelectVipItemCommand
        {
            get { return _onSelectVipItemCommand; }
            set { _onSelectVipItemCommand = value; }
        }

        public VIPCardPayViewModel vipViewModel
        {
            get { return _vipViewModel; }
            set { _vipViewModel = value; }
        }

        public VIPCardViewModel(VIPCardPayViewModel vipViewModel, VIPCardInfo vipCardInfo)
        {
            this.vipViewModel = vipViewModel;
            this.vipCardInfo = vipCardInfo;
            // The new collection copies the elements of ItemCounts, so adding or removing here
            // leaves the record's list unchanged; a null ItemCounts throws ArgumentNullException.
            SourceItemCounts = new ObservableCollection<VIPItemCountModel>(vipCardInfo.ItemCounts);
            _memberno = vipCardInfo.MEMBERCARDNO;

            // Trim strips whitespace from both ends, e.g. "  ABC " becomes "ABC", and throws if
            // MEMBERFIRSTNAME is null.
            _memberName = vipCardInfo.MEMBERFIRSTNAME.Trim();
            _tel = vipCardInfo.MEMBERTEL;
            MemberCount = vipCardInfo.MEMBERFREQNUM;

            // Status "03" gets the disabled icon and grey colours; "01" and any other code,
            // including null, get the same dark background and white text with no icon.
            if (vipCardInfo.MEMBERCARDSTATUS == "03")
            {
                _statusIcon = "/Resources/Image/vipcard/disable.png";
                BackColor = "#D3C9C5";
                ForeColor = "#999999";
            }
            else if (vipCardInfo.MEMBERCARDSTATUS == "01")
            {
                BackColor = "#802237";
                ForeColor = "#fff";
            }
            else
            {
                BackColor = "#802237";
                ForeColor = "#fff";
            }

            // When the check fails MemberBalance keeps the double default of 0, so the view shows
            // 0 rather than an empty value.
            if (CommUtil.IsNotNull(vipCardInfo.MEMBERBALANCE))
            {
                MemberBalance = (double)vipCardInfo.MEMBERBALANCE;
            }

            // Menu order is fixed by the order of the checks below: change mobile, change member
            // card, loss, the ReMemberOperator entry, change main member, exchange.
            _sourceMouseRightMenu = new ObservableCollection<MouseRightMenuViewModel>();

            // One root service is fetched and reused, but every CreateInstance call below passes
            // it separately, so each operation gets its own view model instance.
            WindowRootService windowRootService = BaseService.getRootTopService();

            // getClass turns the created instance into the typed view model; isVisble then decides
            // whether the entry is added, and the model is kept in the entry as its viewModel.
            ChangeMobileOperateViewModel chMobileModel = ChangeMobileOperateViewModel.getClass<ChangeMobileOperateViewModel>(BaseService.CreateInstance(windowRootService));
            if (chMobileModel.isVisble(false))
            {
                _sourceMouseRightMenu.Add(new MouseRightMenuViewModel() { viewModel = chMobileModel, operateType = CommonConst.WindowId.ChangeMobileOperateViewModel});
            }

            ChangeMemberCardViewModel chMemCardTypeModel = ChangeMemberCardViewModel.getClass<ChangeMemberCardViewModel>(BaseService.CreateInstance(windowRootService));
            if (chMemCardTypeModel.isVisble(false))
            {
                _sourceMouseRightMenu.Add(new MouseRightMenuViewModel() { viewModel = chMemCardTypeModel, operateType = CommonConst.WindowId.ChangeMemberCardViewModel });
            }

            LossMemberViewModel lossOperatorModel = LossMemberViewModel.getClass<LossMemberViewModel>(BaseService.CreateInstance(windowRootService));
            // This is the only check called with true; the other five pass false.
            if (lossOperatorModel.isVisble(true))
            {
                _sourceMouseRightMenu.Add(new MouseRightMenuViewModel() { viewModel = lossOperatorModel, operateType = CommonConst.WindowId.LossMemberCardViewModel });
            }

            ReMemberOperatorViewModel reLossOperatorModel = ReMemberOperatorViewModel.getClass<ReMemberOperatorViewModel>(BaseService.CreateInstance(windowRootService));
            if (reLossOperatorModel.isVisble(false))
            {
                _sourceMouseRightMenu.Add(new MouseRightMenuViewModel() { viewModel = reLossOperatorModel, operateType = CommonConst.WindowId.ReMemberOperatorViewModel });
            }

            ChangeMainMemberViewModel chMainMemberModel = ChangeMainMemberViewModel.getClass<ChangeMainMemberViewModel>(BaseService.CreateInstance(windowRootService));
            if (chMainMemberModel.isVisble(false))
            {
                _sourceMouseRightMenu.Add(new MouseRightMenuViewModel() { viewModel = chMainMemberModel, operateType = CommonConst.WindowId.ChangeMainMemberViewModel });
            }

            ExchangeMemberViewModel changeCardModel = ExchangeMemberViewModel.getClass<ExchangeMemberViewModel>(BaseService.CreateInstance(windowRootService));
            if (changeCardModel.isVisble(false))
            {
                _sourceMouseRightMenu.Add(new MouseRightMenuViewModel() { viewModel = changeCardModel, operateType = CommonConst.WindowId.ExchangeMemberViewModel });
            }
        }

        /// <summary>
        /// 选择VIP会员卡
        /// </summary>
        /// <param name="obj"></param>
        public void OnSelectVipItemFunc(object obj)
        {
        }




    }
}
