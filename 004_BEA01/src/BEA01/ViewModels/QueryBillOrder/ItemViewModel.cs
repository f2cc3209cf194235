/*
 * Wraps one order item for display and builds its right-click menu. The constructor stores the
 * item model and the detail view model first, then InitView calls InitMouseRightMenu, which passes
 * both into each menu entry. The menu is built once per instance with three entries: cancel apply,
 * alter and re-transfer. Each entry is tied to a MouseRightMenuEnum value and a caption.
 */
using System.Collections.ObjectModel;
using System.Windows;
using BN_Base.ViewModels;
using BEA01.Models.QueryBillOrder;
using System.Collections.Generic;
using BEA01.Iservices;
using BN_Base.Commands;

namespace BEA01.ViewModels.QueryBillOrder
{
    public partial class ItemViewModel : BaseViewModel
    {
        private OrderItemModel _model;
        private ObservableCollection<MouseRightClickViewModel> _sourceMouseRightMenu;
        /// <summary>
        /// model
        /// </summary>
        public OrderItemModel model
        {
            get { return _model; }
            set
            {
                _model = value;
            }
        }

        /// <summary>
        /// 右击菜单项DataSource
        /// </summary>
        public ObservableCollection<MouseRightClickViewModel> SourceMouseRightMenu
        {
            get { return _sourceMouseRightMenu; }
            set
            {
                this._sourceMouseRightMenu = value;
            }
        }

        private QueryBillDetailViewModel _viewModel;
        /// <summary>
        /// 业务逻辑处理层ViewModel
        /// </summary>
        public QueryBillDetailViewModel viewModel
        {
            get { return _viewModel; }
            set
            {
                this._viewModel = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="model"></param>
        public ItemViewModel(QueryBillDetailViewModel viewModel, OrderItemModel model)
        {
            // Both properties must be set before InitView runs, because InitMouseRightMenu reads
            // viewModel and model when it builds each menu entry; calling InitView first would
            // pass nulls into every entry.
            this.model = model;
            this.viewModel = viewModel;

            this.InitView();
        }
        
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitView()
        {
            //初始化右击菜单项
            this.InitMouseRightMenu();
        }

        /// <summary>
        /// 初始化右击菜单项
        /// </summary>
        private void InitMouseRightMenu()
        {
            // Each entry gets the shared detail view model, its own enum value with caption, and
            // this item's model, so all three entries act on the same order item; the list order
            // is the order of the resulting collection.
            var mDataSource = new List<MouseRightClickViewModel>()
            {
                new MouseRightClickViewModel(this.viewModel, new MouseRightMenuItem(MouseRightMenuEnum.CancelApply, "取消申请"), this.model),
                new MouseRightClickViewModel(this.viewModel, new MouseRightMenuItem(MouseRightMenuEnum.Alter, "修改"), this.model),
                new MouseRightClickViewModel(this.viewModel, new MouseRightMenuItem(MouseRightMenuEnum.ReTransfer, "退签"), this.model),
            };
            // The list is copied into a new ObservableCollection, replacing any earlier menu
            // source.
            this.SourceMouseRightMenu = new ObservableCollection<MouseRightClickViewModel>(mDataSource);
        }
    }
}
