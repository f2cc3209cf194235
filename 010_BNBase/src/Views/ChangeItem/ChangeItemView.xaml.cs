/*
 * Window for swapping the item on an order line. Its view model receives the window itself, the
 * item object and a mode, which defaults to 0.
 */
using System.Windows;
using BN_Base.ViewModels.ChangeItem;

namespace BN_Base.Views
{
    /// <summary>
    /// 更换商品: 选中的服务项目替换 itemModel 的项目
    /// </summary>
    public partial class ChangeItemView : Window
    {
        public ChangeItemView(object itemModel, int mode = 0)
        {
            InitializeComponent();
            this.DataContext = new ChangeItemViewModel(this, itemModel, mode);
        }
    }
}
