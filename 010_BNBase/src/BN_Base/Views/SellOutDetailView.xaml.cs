/*
 * Detail window built for an item id and an optional second id that defaults to null, closed
 * through its close button.
 */
using System.Windows;
using System.Windows.Controls;

namespace BN_Base.Views {
    /// <summary>
    /// SellOutDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class SellOutDetailView :Window {
        public SellOutDetailView(string itemId, string id = null) {
            InitializeComponent();
            this.ItemId = itemId;
            this.Id = id;
            // The num text box starts at "1" each time the window is built.
            num.Text = "1";
        }

        private void OnClickCloseBtn(object sender, RoutedEventArgs e) {
            // Hide the message
            this.OnCloseWindow();
        }

        /// <summary>
        /// 窗口关闭方法
        /// </summary>
        public void OnCloseWindow() {
            // Hide the message
            Close();
        }
    }
}
