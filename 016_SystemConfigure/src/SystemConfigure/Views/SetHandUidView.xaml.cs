/*
 * The hand-card UID list page. The code-behind only creates a new SetHandUidViewModel as its
 * DataContext at construction.
 */
using System.Windows.Controls;
using SystemConfigure.ViewModels.SetHandCard;

namespace SystemConfigure.Views {
    /// <summary>
    /// 手牌卡号与卡内码列表, 按卡号或名称查询
    /// </summary>
    public partial class SetHandUidView : UserControl {
        public SetHandUidView() {
            InitializeComponent();
            DataContext = new SetHandUidViewModel();
        }
    }
}
