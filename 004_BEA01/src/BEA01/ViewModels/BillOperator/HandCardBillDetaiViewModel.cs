/*
 * Holds the display state for one hand card's bill detail, including the card and room identity,
 * the bill items, the open time and stay hours, the status, deposits and the VIP's sex and child
 * count. Every property here is a plain field wrapper whose setter only stores the value. The
 * exception is HandCardInfo, whose setter also fills Sex and Child from the dictionary's VIP
 * entry. The constructor keeps a reference to the owning BillOperatorViewModel so this view model
 * can work with its parent.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using MessageBoxDlg;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using BEA01.Dto;
using BEA01.Models;
using BEA01.Models.DepositPay;
using Newtonsoft.Json;
using Object = System.Object;


namespace BEA01.ViewModels.BillOperator
{
    public partial class HandCardBillDetaiViewModel : BaseViewModel
    {
        private HandCardInfo _model;
        private KfRoomInfo _kfModel;
        /// <summary>
        /// The bill items are exposed as an ObservableCollection, so adding or removing items
        /// notifies bound views, but swapping in a new collection through the setter raises nothing
        /// here.
        /// </summary>
        private ObservableCollection<ItemDetailViewModel> _sourceBillItem;
        private string _handId;
        private double _sellAmount;
        private string _handUid;
        private string _openTime;
        private string _stayHours;
        private string _handNo;
        private bool _isNotLeave;
        private bool _isEnableFilper;
        private bool _isReadCard;
        private string _statusName;
        private string _statusForeColor;
        /// <summary>
        /// The deposit list and DepositAmount are stored separately. Nothing here sums DepositInfos
        /// into DepositAmount, so whoever sets one must keep the other in step.
        /// </summary>
        private List<DepositModel> _depositInfos;
        private double _depositAmount;
        private string _isShowDeposit;
        private Dictionary<string, object> _handCardInfo;
        private int _sex;
        private int _child;
        private string _notLeaveNote;
        private bool _isCardMode;
        private string _roomId;
        private string _roomUid;
        private string _modeText;
        /// <summary>
        /// The parent view model, assigned once by the constructor and never replaced here.
        /// </summary>
        private BillOperatorViewModel _viewModel { get; set; }

        public HandCardInfo model
        {
            get { return this._model; }
            set { this._model = value; }
        }
        public KfRoomInfo kfModel
        {
            get { return this._kfModel; }
            set { this._kfModel = value; }
        }
        public ObservableCollection<ItemDetailViewModel> SourceBillItem
        {
            get { return this._sourceBillItem; }
            set { this._sourceBillItem = value; }
        }
        public string HandNo
        {
            get { return this._handNo; }
            set { this._handNo = value; }
        }
        public string HandId
        {
            get { return this._handId; }
            set { this._handId = value; }
        }
        public string HandUid
        {
            get { return this._handUid; }
            set { this._handUid = value; }
        }
        public double SellAmount
        {
            get { return _sellAmount; }
            set { _sellAmount = value; }
        }
        public string OpenTime
        {
            get { return _openTime; }
            set { _openTime = value; }
        }
        public string StayHours
        {
            get { return this._stayHours; }
            set { this._stayHours = value; }
        }
        public Boolean IsNotLeave
        {
            get { return this._isNotLeave; }
            set { this._isNotLeave = value; }
        }
        public Boolean IsEnableFilper
        {
            get { return this._isEnableFilper; }
            set { this._isEnableFilper = value; }
        }
        public Boolean IsReadCard
        {
            get { return this._isReadCard; }
            set { this._isReadCard = value; }
        }
        public string StatusName
        {
            get { return this._statusName; }
            set { this._statusName = value; }
        }
        public string StatusForeColor
        {
            get { return this._statusForeColor; }
            set { this._statusForeColor = value; }
        }
        public List<DepositModel> DepositInfos
        {
            get { return this._depositInfos; }
            set { this._depositInfos = value; }
        }
        public double DepositAmount
        {
            get { return this._depositAmount; }
            set { this._depositAmount = value; }
        }
        public string IsShowDeposit
        {
            get { return this._isShowDeposit; }
            set { this._isShowDeposit = value; }
        }
        /// <summary>
        /// Setting this dictionary also updates Sex and Child when it carries a VIP entry. If the
        /// new dictionary has no VIP entry, or is null, Sex and Child keep their earlier values.
        /// </summary>
        public Dictionary<string, object> HandCardInfo
        {
            set
            {
                this._handCardInfo = value;
                // The null test must come before ContainsKey, because calling ContainsKey on a
                // null dictionary would throw.
                if(value != null && this._handCardInfo.ContainsKey(HandCardDefine.DYJE01_VIP_INFO))
                {
                    // The VIP entry is typed only as object, so it is serialized and then parsed
                    // back into a string-keyed dictionary. That lets its fields be read by key
                    // whatever runtime type it held, such as a nested JSON object or another
                    // dictionary.
                    var vipInfos = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(this._handCardInfo[HandCardDefine.DYJE01_VIP_INFO]));
                    // The indexer throws KeyNotFoundException if the VIP data lacks the sex key. A
                    // JSON null gives -1 here, while a parsed integer such as 1 comes back as a
                    // long and converts to 1. A non-numeric string makes Convert.ToInt32 throw
                    // FormatException.
                    this.Sex = Convert.ToInt32(vipInfos[HandCardDefine.DYJE01_VIP_SEX] ?? -1);
                    // The same rules apply to the child number, except that a null value becomes
                    // 0.
                    this.Child = Convert.ToInt32(vipInfos[HandCardDefine.DYJE01_VIP_CHILD_NO] ?? 0);

                }
            }
            get { return this._handCardInfo; }
        }
        /// <summary>
        /// Normally filled by the HandCardInfo setter, but it can also be set directly, and a later
        /// HandCardInfo that holds a VIP entry overwrites it.
        /// </summary>
        public int Sex
        {
            get { return this._sex; }
            set { this._sex = value; }
        }
        public int Child
        {
            get { return this._child; }
            set { this._child = value; }
        }
        public string NotLeaveNote
        {
            get { return this._notLeaveNote; }
            set { this._notLeaveNote = value; }
        }
        public Boolean IsCardMode
        {
            get { return this._isCardMode; }
            set { this._isCardMode = value; }
        }
        public String RoomId
        {
            get { return this._roomId; }
            set { this._roomId = value; }
        }
        public String RoomUid
        {
            get { return this._roomUid; }
            set { this._roomUid = value; }
        }
        public String ModeText
        {
            get { return this._modeText; }
            set { this._modeText = value; }
        }
        #region 事 件

        /// <summary>
        /// Commands bound from the view for deleting a bill item and for the leave or stay action.
        /// Nothing in this class assigns them.
        /// </summary>
        public DelegateCommand OnDeleteBillItemCommand { get; set; }
        public DelegateCommand OnClickLeaveOrStayCommand { get; set; }

        #endregion

        /// <summary>
        /// Only the parent reference is set here. All other fields keep their defaults until the
        /// caller assigns them.
        /// </summary>
        public HandCardBillDetaiViewModel(BillOperatorViewModel viewModel)
        {
            this._viewModel = viewModel;
        }
    }
}
