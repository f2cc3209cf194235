/*
 * Code-behind for a user control that only loads its XAML layout and adds no behaviour.
 */
using System.Windows.Controls;

namespace DRAROTRA.Views
{
    /// <summary>
    /// 另一版本的异常手牌编辑界面: 此处不显示内容
    /// </summary>
    public partial class CardUnusualEditView : UserControl
    {
        public CardUnusualEditView()
        {
            InitializeComponent();
        }
    }
}
