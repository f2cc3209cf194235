/*
 * Code-behind for a user control that only loads its XAML and adds no behaviour.
 */
using System.Windows.Controls;

namespace DRAROTRA.Views
{
    /// <summary>
    /// 另一版本的帮助界面: 此处不显示内容
    /// </summary>
    public partial class TakeCareView : UserControl
    {
        public TakeCareView()
        {
            InitializeComponent();
        }
    }
}
