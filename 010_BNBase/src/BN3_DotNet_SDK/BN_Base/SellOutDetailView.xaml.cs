using System.Windows;
using System.Windows.Controls;

namespace BN_Base.Views {
    /// <summary>
    /// SellOutDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class SellOutDetailView :Window {
        public SellOutDetailView(string itemId, string id = null) {
            InitializeComponent();
            SellOutOper sell = new SellOutOper();
            sell.OnInitModifyBar("", id);

           RadioButton radioButton = sell.FindName(itemId) as RadioButton;
            if (radioButton != null) {
                radioButton.IsChecked = true;
            }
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
