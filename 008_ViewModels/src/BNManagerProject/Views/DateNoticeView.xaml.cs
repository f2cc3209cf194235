/*
 * Window shell for the notice list; its opener supplies the DataContext.
 */
using System.Windows;

namespace BNManagerProject.Views
{
    /// <summary>
    /// 今日公告列表 (主界面的 SourceNotice)
    /// </summary>
    public partial class DateNoticeView : Window
    {
        public DateNoticeView()
        {
            InitializeComponent();
        }
    }
}
