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
