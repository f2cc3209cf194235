/*
 * Code-behind of the special-card issue window: it loads the XAML and closes the window when its
 * close button is clicked.
 */
using System.Windows;

namespace DRAROTRA.Views
{
    /// <summary>
    /// 特殊卡种发牌 (DataContext 为 PrepareToIssueViewModel)
    /// </summary>
    public partial class PrepareToIssueView : Window
    {
        public PrepareToIssueView()
        {
            InitializeComponent();
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
