/*
 * Dialog showing a notice text; the text constructor runs the default one first so that txtNotice
 * exists before it is filled.
 */
using System.Windows;
using System.Windows.Controls;

namespace BBA01.Views
{
    /// <summary>
    /// NoticeView.xaml 的交互逻辑
    /// </summary>
    public partial class NoticeView : Window
    {
        public NoticeView()
        {
            InitializeComponent();
        }

        public NoticeView(string notice) : this()
        {
            txtNotice.Text = notice;
        }

        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
