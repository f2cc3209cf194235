/*
 * The object card page. Its code-behind only loads the XAML and sets no DataContext.
 */
using System.Windows.Controls;

namespace SystemConfigure.Views.ObjectCard {
    /// <summary>
    /// 水牌设定 (首次提交中没有此页的内容, 在本程序中只显示标题)
    /// </summary>
    public partial class ObjectCardView : UserControl {
        public ObjectCardView() {
            InitializeComponent();
        }
    }
}
