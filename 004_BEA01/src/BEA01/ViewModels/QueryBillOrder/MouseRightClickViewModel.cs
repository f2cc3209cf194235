/*
 * Presents one item as a right-click menu entry. The constructor copies the item's function name,
 * type and icon into its own properties, keeps a reference to the item, and binds the click
 * command to RightMouseMenuClick with a can-execute check that always returns true.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BEA01.ViewModels.QueryBillOrder
{
    public partial class MouseRightClickViewModel : BaseViewModel
    {
        public string FuncName { get; set; }
        public int FuncType { get; set; }
        public string FuncIcon { get; set; }

        /// <summary>
        /// 鼠标右键菜单点击事件
        /// </summary>
        public DelegateCommand OnClickRightMouseMenuCommand { get; set; }

        /// <summary>
        /// 字段定义
        /// </summary>
        public ItemViewModel itemViewModel { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewModel"></param>
        public MouseRightClickViewModel(ItemViewModel viewModel)
        {
            // These values are read once here, so later changes to the item's properties do not
            // show up in this entry.
            FuncName = viewModel.FuncName;
            FuncType = viewModel.FuncType;
            FuncIcon = viewModel.FuncIcon;

            itemViewModel = viewModel;

            // 绑定command命令
            OnClickRightMouseMenuCommand = new DelegateCommand(RightMouseMenuClick, o => true);
        }

        /// <summary>
        /// 右键弹出菜单 Click事件
        /// </summary>
        /// <param name="d"></param>
        private void RightMouseMenuClick(object d)
        {
            if (d != null)
            {
                var item = (MouseRightClickViewModel)d;
            }
        }
    }
}
