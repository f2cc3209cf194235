/*
 * Wraps one order item record for display binding, exposing its fields as properties that each
 * read through orderItemModel at access time, so that field must be assigned before any of them is
 * read. Only ItemCount writes back into the model, ItemRealAmount is derived from two model
 * fields, and the checked flag lives in the view model itself. A command and a
 * CardBillDetaiViewModel reference are held as settable slots.
 */
using BEA01.Models.BillOperatorModel;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Windows;

namespace BEA01.ViewModels.Transfer
{
    /// <summary>
    /// 转账单项数据绑定类
    /// </summary>
    public partial class CardItemDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing store for the wrapped item; it stays null until assigned, and every item
        /// property dereferences it.
        /// </summary>
        private OrderItemModel _orderItemModel;

        /// <summary>
        /// 账单项数据
        /// </summary>
        public OrderItemModel orderItemModel
        {
            get { return _orderItemModel; }
            set { _orderItemModel = value; }
        }

        /// <summary>
        /// 卡数据
        /// </summary>
        public string ItemName
        {
            get { return orderItemModel.Xmmc; }
        }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon
        {
            get
            {
                return orderItemModel.Icon;
            }
        }

        /// <summary>
        /// 消费数量
        /// </summary>
        public double ItemCount
        {
            get { return orderItemModel.Xfsl; }
            // Setting the count writes into the model's Xfsl; ItemAmount reads Xsze separately and
            // is not recomputed from count and price here.
            set { orderItemModel.Xfsl = value; }
        }

        /// <summary>
        /// 消费价格
        /// </summary>
        public double ItemPrice
        {
            get { return orderItemModel.Xfdj; }
        }

        /// <summary>
        /// 消费金额
        /// </summary>
        public double ItemAmount
        {
            get { return orderItemModel.Xsze; }
        }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public double ItemDisc
        {
            get { return orderItemModel.Yhje; }
        }

        /// <summary>
        /// 实收金额
        /// </summary>
        public double ItemRealAmount
        {
            // Net amount is Xsze minus Yhje with no clamping; for example, 100 - 15 gives 85, and
            // a discount larger than the total gives a negative value.
            get { return orderItemModel.Xsze - orderItemModel.Yhje; }
        }

        /// <summary>
        /// 交易时间
        /// </summary>
        public string ItemTime
        {
            get { return orderItemModel.Lrsj; }
        }

        /// <summary>
        /// 消费经手人
        /// </summary>
        public string ItemStaff
        {
            get { return orderItemModel.Jsy; }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string ItemWorker
        {
            get { return orderItemModel.Operater; }
        }

        /// <summary>
        /// 消费区域
        /// </summary>
        public string ItemArea
        {
            get { return orderItemModel.Sdqy; }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public string ItemServiceType
        {
            get { return orderItemModel.Fwlx; }
        }

        /// <summary>
        /// Selection state is kept in this view model rather than on the order item, so it starts
        /// false and never reaches the model.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// 是否被选定
        /// </summary>
        public bool ItemChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        /// <summary>
        /// 消费类型
        /// </summary>
        public string PlanName
        {
            get { return orderItemModel.PlanName; }
        }

        /// <summary>
        /// 旧卡卡号
        /// </summary>
        public string OldCardNo
        {
            get { return orderItemModel.OldCardNo; }
        }

        /// <summary>
        /// 明细选择
        /// </summary>
        private DelegateCommand _onCheckedItemCommand;

        /// <summary>
        /// The command has a public setter, so it can be supplied from outside rather than built
        /// here.
        /// </summary>
        public DelegateCommand OnCheckedItemCommand
        {
            get { return _onCheckedItemCommand; }
            set { _onCheckedItemCommand = value; }
        }

        /// <summary>
        /// 账单详情ViewModel
        /// </summary>
        private CardBillDetaiViewModel _viewModel;

        public CardBillDetaiViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public CardItemDetailViewModel(CardBillDetaiViewModel viewModel)
        {
            
        }

        private async void OnCheckedItem(object d)
        {
        }
    }
}
