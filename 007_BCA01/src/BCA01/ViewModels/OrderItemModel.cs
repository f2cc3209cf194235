/*
 * Wraps one order line for display: its properties pass through fields of the underlying model's
 * Obj, and the main view model is kept for permission checks and list selection. The constructor
 * copies the group details of an optional TpItemInfoModel into SourceContList, which stays empty
 * when no model is given, and wires the select command.
 */
using BN_Base.ViewModels;
using System.Collections.ObjectModel;
using System.Windows;
using BCA01.Models;
using BN_Base.Model.ChgTpItem;
using BN_Base.Commands;
using System.Windows.Controls;

namespace BCA01.ViewModels
{
    public partial class OrderItemViewModel : BaseViewModel
    {
        #region 变量

        ObservableCollection<MouseRightMenuViewModel> _SourceMouseRightMenu;

        #endregion

        #region 属性

        public ObservableCollection<MouseRightMenuViewModel> SourceMouseRightMenu
        {
            get { return _SourceMouseRightMenu; }
            set { _SourceMouseRightMenu = value; OnPropertyChanged(); }
        }

        OrderItemModel _orderModel;

        /// <summary>
        /// Raises no notification; the pass-through properties below all read orderModel.Obj, so it
        /// must be set before they are read, as the constructor does.
        /// </summary>
        public OrderItemModel orderModel
        {
            get { return _orderModel; }
            set { _orderModel = value; }
        }

        /// <summary>
        /// ItemName is the only pass-through that writes back into Obj; none of these properties
        /// raise change notifications themselves.
        /// </summary>
        public string ItemName
        {
            get { return orderModel.Obj.ITEM_N; }
            set { orderModel.Obj.ITEM_N = value; }
        }

        public string AreaName
        {
            get { return orderModel.Obj.AREA_N; }
        }

        public double ItemNum
        {
            get { return orderModel.Obj.ITEM_NUM; }
        }

        public double ItemPrice
        {
            get { return orderModel.Obj.RETAIL_PR; }
        }

        public double ItemAmount
        {
            get { return orderModel.Obj.ITEM_AMT; }
        }

        public string StaffNo
        {
            get { return orderModel.Obj.STAFF_NO; }
        }

        /// <summary>
        /// Re-evaluated on every read through the main view model's TAG_TIP check, so mainViewModel
        /// must already be set.
        /// </summary>
        public bool IsEnbleTpTip
        {
            get
            {
                return mainViewModel.IsCanDo("TAG_TIP");
            }
        }
        ObservableCollection<TpDetail> _SourceContList;

        public ObservableCollection<TpDetail> SourceContList
        {
            get { return _SourceContList; }
            set { _SourceContList = value; OnPropertyChanged(); }
        }
        string _TpPrice;

        public string TpPrice
        {
            get { return _TpPrice; }
            set
            {
                _TpPrice = value;
                OnPropertyChanged();
            }
        }
        BCA01MainViewModel _mainViewModel;

        public BCA01MainViewModel mainViewModel
        {
            get { return _mainViewModel; }
            set { _mainViewModel = value; }
        }
        private DelegateCommand _OnSelectItemCommand;
        public DelegateCommand OnSelectItemCommand
        {
            get
            {
                return _OnSelectItemCommand;
            }
            set
            {
                _OnSelectItemCommand = value;
            }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// mainViewModel and orderModel are assigned before anything reads them; tpModel may be
        /// null.
        /// </summary>
        public OrderItemViewModel(BCA01MainViewModel mainViewModel, OrderItemModel orderModel,TpItemInfoModel tpModel)
        {
            OnSelectItemCommand = new DelegateCommand(OnSelectItem);

            this.mainViewModel = mainViewModel;
            this.orderModel = orderModel;
            // Filled before it is assigned, so bindings see the complete list in a single property
            // change.
            var tmpList = new ObservableCollection<TpDetail>();
            if (tpModel!=null)
            {
                foreach (var item in tpModel.groupList)
                {
                    tmpList.Add(item);
                }
            }
            SourceContList = tmpList;
        }

        #endregion

        #region 方法

        /// <summary>
        /// Expects the ScrollViewer from a row's template, and that template owner's DataContext
        /// becomes the selected item of the main order list; any other argument, including null, is
        /// ignored.
        /// </summary>
        public void OnSelectItem(object obj)
        {
            var sv = obj as ScrollViewer;
            if (sv != null && obj != null)
            {
                var fe = sv.TemplatedParent as FrameworkElement;
                if (fe != null)
                {
                    mainViewModel.OrderLinesListView.SelectedItem = fe.DataContext;
                }
            }

        }
        #endregion
    }

}
