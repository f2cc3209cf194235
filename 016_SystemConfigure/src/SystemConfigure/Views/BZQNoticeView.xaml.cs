/*
 * The room notice page. It builds a BZQNoticeViewModel with this view passed in and uses it as the
 * DataContext for the XAML bindings.
 */
using System.Windows.Controls;
using SystemConfigure.ViewModels.BZQNotice;

namespace SystemConfigure.Views {
    /// <summary>
    /// 房间通知: 选房间呼叫或清空消息
    /// </summary>
    public partial class BZQNoticeView : UserControl {
        public BZQNoticeView() {
            InitializeComponent();
            DataContext = new BZQNoticeViewModel(this);
        }
    }
}
