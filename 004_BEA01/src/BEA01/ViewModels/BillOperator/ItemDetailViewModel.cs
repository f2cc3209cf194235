/*
 * Wraps one order line of a bill as a bindable item for the bill view. It exposes the line's name,
 * quantity, prices, staff and plan as read-only properties read from an OrderItemModel. Assigning
 * orderItemModel raises change notifications and rebuilds the right-click permission menu from the
 * item's ChupInWorker and CanDelSrv values. A click runs through OnClickBillItemCommand: it checks
 * whether the item code may be billed, marks this item as the bill's current selection and, in
 * most cases, asks the owning BillOperatorViewModel to recompute the bill through its debounced
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.Model.ChgTpItem;
using BN_Base.ViewModels;
using BN_Utils.Utils;
using MessageBoxDlg;
using Newtonsoft.Json;


namespace BEA01.ViewModels.BillOperator
{
    //订单项单项类
    public partial class ItemDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 订单项
        /// </summary>
        private OrderItemModel _orderItemModel;
        /// <summary>
        /// Most display properties read through this field on every get, so it must be assigned
        /// before the view binds. The setter is also where the permission menu is rebuilt.
        /// </summary>
        public OrderItemModel orderItemModel
        {
            get { return _orderItemModel; }
            set
            {
                _orderItemModel = value;
                OnPropertyChanged("ItemIcon");
                OnPropertyChanged("ItemName");
                OnPropertyChanged("ItemMemo");
                OnPropertyChanged("ItemCount");
                OnPropertyChanged("ItemPrice");
                OnPropertyChanged("ItemStaff");
                OnPropertyChanged("ItemRegNo");
                OnPropertyChanged("ItemServiceRemark");
                OnPropertyChanged("PlanName");
                OnPropertyChanged("ItemChecked");
                OnPropertyChanged("IsHidden");

                // Runs before GetSourceMouseRightMenu below, which then replaces
                // SourceMouseRightMenu with a newly built collection.
                InitSourceOperFunc();

                //获取源权限菜单列表
                GetSourceMouseRightMenu();
            }
        }

        /// <summary>
        /// 原始美容师列表
        /// </summary>
        private ObservableCollection<TpDetail> _sourceContList;
        /// <summary>
        /// Set to null at the start of each click that passes the billing check in OnClickBillItem.
        /// </summary>
        public ObservableCollection<TpDetail> SourceContList
        {
            get { return this._sourceContList; }
            set { this._sourceContList = value; OnPropertyChanged("SourceContList"); }
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string ItemName { get { return orderItemModel.ItemName; } }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get { return orderItemModel.Icon; } }

        /// <summary>
        /// 数量
        /// </summary>
        public double ItemCount { get { return Convert.ToDouble(orderItemModel.Qty); } }

        /// <summary>
        /// 单价
        /// </summary>
        public double ItemPrice { get { return Convert.ToDouble(orderItemModel.Price); } }

        /// <summary>
        /// 总额
        /// </summary>
        public double ItemAmount { get { return Convert.ToDouble(orderItemModel.Amount); } }

        /// <summary>
        /// 优惠
        /// </summary>
        public double ItemDisc { get { return Convert.ToDouble(orderItemModel.Disc); } }

        /// <summary>
        /// 实收金额
        /// </summary>
        public double ItemRealAmount { get { return Convert.ToDouble(orderItemModel.RealAmount); } }

        /// <summary>
        /// 售出时间
        /// </summary>
        public string ItemTime { get { return orderItemModel.CreateDate; } }

        /// <summary>
        /// 开单人
        /// </summary>
        public string ItemStaff { get { return orderItemModel.BillStaff.StaffName; } }

        /// <summary>
        /// 美容师
        /// </summary>
        public string ItemWorker { get { return orderItemModel.Worker.StaffName; } }

        /// <summary>
        /// 部门
        /// </summary>
        public string ItemArea { get { return orderItemModel.Worker.AreaName; } }

        /// <summary>
        /// 服务方式
        /// </summary>
        public string ItemServiceType { get { return orderItemModel.ServiceType; } }

        /// <summary>
        /// 是否打钩
        /// </summary>
        public bool ItemChecked
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// 方案
        /// </summary>
        public string PlanName { get { return orderItemModel.PlanName; } }

        /// <summary>
        /// 是否允许提示有卡没消耗情况
        /// </summary>
        public bool IsEnbleTpTip { get { return SqlCommOpClass.IsEnbleTpTip(); } }

        /// <summary>
        /// 活动前卡号
        /// </summary>
        public string OldCardNo { get { return orderItemModel.OldCardNo; } }

        /// <summary>
        /// 0表示显示，1标示不显示
        /// </summary>
        public string IsHidden { get { return !SqlCommOpClass.IsEnableShowOrHideOrderItemModel ? "0" : orderItemModel.IsHidden; } }

        private ObservableCollection<MouseRightClickViewModel> _sourceMouseRightMenu;
        public ObservableCollection<MouseRightClickViewModel> SourceMouseRightMenu
        {
            get { return this._sourceMouseRightMenu; }
            set { this._sourceMouseRightMenu = value; OnPropertyChanged("SourceMouseRightMenu"); }
        }

        /// <summary>
        /// 消耗单价
        /// </summary>
        public string TpPrice { get { return this._tpPrice; } set { this._tpPrice = value; OnPropertyChanged("TpPrice"); } }

        public bool IsCardMode { get { return this._isCardMode; } set { this._isCardMode = value; OnPropertyChanged("IsCardMode"); } }

        /// <summary>
        /// 1，打开,2,比价模式，3，试用预览
        /// </summary>
        public int mode
        {
            get { return this._mode; }
            set
            {
                // Values 2 and 3 make OnClickBillItem skip the default commission refresh, the
                // same way a running timed line or a hand-card line does.
                _mode = value;

                OnPropertyChanged("mode");
            }
        }
        
        public BillOperatorViewModel viewModel
        {
            get { return this._viewModel; }
            set { 
                // OnClickBillItem writes this item into the bill's CurrentClickSelectItemVM and
                // calls its debounced recompute, so this must be set before the command can run;
                // the constructor sets it.
                this._viewModel = value;

                OnPropertyChanged("viewModel");
            }
        }

        /// <summary>
        /// 手牌明细
        /// </summary>
        public HandCardBillDetaiViewModel handViewModel
        {
            get { return this._handViewModel; }
            set
            {
                this._handViewModel = value;

                OnPropertyChanged("handViewModel");
            }
        }

        /// <summary>
        /// Its can-execute always returns true, so every click reaches OnClickBillItem, and all
        /// filtering happens inside that handler.
        /// </summary>
        public DelegateCommand OnClickBillItemCommand { get; set; }

        #region 构造方法
        public ItemDetailViewModel(BillOperatorViewModel viewModel, HandCardBillDetaiViewModel handViewModel, OrderItemModel orderItemModel, TpItemInfoModel tpModel)
        {
            // Goes through the property setter, which raises notifications and builds the
            // right-click menu before viewModel and handViewModel are assigned. That setter uses
            // only the order item and the menu.
            this.orderItemModel = orderItemModel;
            this.viewModel = viewModel;
            this.handViewModel = handViewModel;

            //单项点击事件
            OnClickBillItemCommand = new DelegateCommand((object obj) => true, OnClickBillItem);
        }
        #endregion


        /// <summary>
        /// 初始化权限菜单
        /// </summary>
        public void InitSourceOperFunc()
        {
            //初始化料片入口权限
            BillOperatorMouseRightClickModelBll.AddMouseRightClickModelList("料片入口权限", "ChupInWorker", orderItemModel.ChupInWorker, SourceMouseRightMenu);

            //初始化删服务权限
            BillOperatorMouseRightClickModelBll.AddMouseRightClickModelList("可删服务权限", "CanDelSrv", orderItemModel.CanDelSrv, SourceMouseRightMenu);
        }

        private string _tpPrice;
        private bool _isCardMode;
        private int _mode;
        private BillOperatorViewModel _viewModel;
        private HandCardBillDetaiViewModel _handViewModel;

        #region 单项点击事件
        /// <summary>
        /// 单项点击事件
        /// </summary>
        private async void OnClickBillItem(object d)
        {
            //判断是否允许本项目被开单
            bool isEnbleOrderFlag = SqlCommOpClass.IsEnableOrderTpItem(orderItemModel.ItemCode);
            // SqlCommOpClass.IsEnableOrderTpItem is queried with the item code. When it refuses,
            // the click is ignored before anything is cleared or selected.
            if (!isEnbleOrderFlag)
            {
                return;
            }

            // Both lists are dropped before the Omode check. A hair-salon or hand-card line (Omode
            // "3" or "4") returns right after this step, yet still loses its menu until
            // orderItemModel is assigned again.
            this.SourceContList = null;
            this.SourceMouseRightMenu = null;

            //美发单和手牌模式不点击
            if (this.orderItemModel.Omode == "3" || this.orderItemModel.Omode == "4")
                return;

            //设置单击项的数据
            viewModel.CurrentClickSelectItemVM = this;

            //是否执行默认提成
            bool isExecDefCont = false;

            //如果是手牌开单，或者是计时开单模式而且状态是.正在计时，则不需要清空提成
            if ((!string.IsNullOrEmpty(orderItemModel.ParentId) && !string.IsNullOrEmpty(orderItemModel.Ordered))
                || (orderItemModel.Omode == "2" && orderItemModel.Scode == "1")
                || mode == 2
                || mode == 3)
            {
                // Example: a timed line with Omode "2" and Scode "1", or any item while mode is 2
                // or 3, lands here and keeps its current commission. The same timed line with
                // Scode "0", no ParentId/Ordered pair and mode 1 would take the other branch
                // instead.
                isExecDefCont = false;
            }
            else
            {
                // An ordinary line reaches this branch. The awaited refresh that follows still
                // skips items whose Tptype is "Tp0002", so clicking those changes only the current
                // selection.
                isExecDefCont = true;
            }

            //执行默认的提成，比如美容师选择，然后指定类型后，提成指向不同   20230809 为Tp0002判断过滤刷新堆区金额是会影响到操作，所以之后要加上筛选条件
            if (isExecDefCont && viewModel.CurrentClickSelectItemVM.orderItemModel.Tptype != "Tp0002")
                await viewModel.HandleBillItemsChangedDebounced();
        }
        #endregion

        #region 获取源权限菜单列表
        /// <summary>
        /// 获取源权限菜单列表
        /// </summary>
        private void GetSourceMouseRightMenu()
        {
            // Each candidate pairs a menu label with the item's permission value, taken straight
            // from the order item.
            List<MouseRightClickViewModel> ClickList = new List<MouseRightClickViewModel>();

            // A new collection replaces the old one and raises the SourceMouseRightMenu
            // notification, so the view rebinds to it even when both entries are filtered out and
            // it stays empty.
            SourceMouseRightMenu = new ObservableCollection<MouseRightClickViewModel>();

            ClickList.Add(new MouseRightClickViewModel() { Key = "料片入口权限", Value = orderItemModel.ChupInWorker });
            ClickList.Add(new MouseRightClickViewModel() { Key = "可删服务权限", Value = orderItemModel.CanDelSrv });

            foreach (MouseRightClickViewModel item in ClickList)
            {
                object obj = item.Value;

                // Only values that are not DBNull are kept. Example: ChupInWorker is DBNull and
                // CanDelSrv holds a value, so the menu ends up with just the "可删服务权限" entry.
                if (!(obj is DBNull))
                {
                    SourceMouseRightMenu.Add(item);
                }
            }
        }
        #endregion

    }
}
