using System.Windows.Controls;
using BEA01.ViewModels;

namespace BEA01.Views
{
    /// <summary>
    /// 结账主界面 (菜单 /bea01): 每个页签一个结账界面 (BillOperatorView)
    /// </summary>
    public partial class BEA01MainView : UserControl
    {
        public BEA01MainView()
        {
            InitializeComponent();
            this.DataContext = new BEA01MainViewModel();
        }
    }
}

namespace BEA01
{
    /// <summary>
    /// 结账主界面的提示服务
    /// </summary>
    public class MessageBoxService
    {
    }

    /// <summary>
    /// 结账主界面的列表服务
    /// </summary>
    public class ListViewService
    {
    }

    /// <summary>
    /// 结账主界面的右键菜单服务
    /// </summary>
    public class RightMouseService
    {
    }

    /// <summary>
    /// 结账主界面的工具栏服务
    /// </summary>
    public class ToolBarService
    {
    }
}
