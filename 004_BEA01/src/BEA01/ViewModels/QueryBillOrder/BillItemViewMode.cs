/*
 * View model for one bill row in the bill query list. It wraps an OrderInfoModel together with a
 * background colour string, the right-click menu items and a click command for binding. The
 * constructor sets only OrderModel; the menu list, the colour and the command stay null until a
 * caller assigns them.
 */
using BEA01.Models.QueryBillOrder;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Collections.ObjectModel;

namespace BEA01.ViewModels.QueryBillOrder
{
    public partial class BillItemViewMode : BaseViewModel
    {

        #region 初始化
        public BillItemViewMode(OrderInfoModel model)
        {
            this.OrderModel = model;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 右键列表
        /// </summary>
        private ObservableCollection<RightMouseMenuViewModel> _SourceRightMouseMenu;
        /// <summary>
        /// Because this is an ObservableCollection, adding or removing items updates a bound menu.
        /// Replacing the whole collection through this setter raises no notification.
        /// </summary>
        public ObservableCollection<RightMouseMenuViewModel> SourceRightMouseMenu
        {
            get { return _SourceRightMouseMenu; }
            set { _SourceRightMouseMenu = value; }
        }
        /// <summary>
        /// 账单实体
        /// </summary>
        private OrderInfoModel _OrderModel;
        public OrderInfoModel OrderModel
        {
            get { return _OrderModel; }
            set { _OrderModel = value; }
        }
        /// <summary>
        /// 颜色
        /// </summary>
        private string _BackColor;
        /// <summary>
        /// The colour is kept as a string and passed to the view unchanged.
        /// </summary>
        public string BackColor
        {
            get { return _BackColor; }
            set {_BackColor=value; }
        }

        private DelegateCommand _OnClickItemCommand;
        /// <summary>
        /// 单击账单事件
        /// </summary>
        public DelegateCommand OnClickItemCommand
        {
            get { return _OnClickItemCommand; }
            set { _OnClickItemCommand = value; }
        }
        #endregion



        private void OnClickItem(object d)
        {

        }
    }
}
