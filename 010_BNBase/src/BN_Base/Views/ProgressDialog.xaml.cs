/*
 * User control whose content is all XAML; the constructor only loads it.
 */
using System.Windows.Controls;

namespace BN_Base.Views {
    /// <summary>
    /// ProgressDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressDialog :UserControl {
        public ProgressDialog() {
            InitializeComponent();
        }
    }
}
