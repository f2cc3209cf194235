/*
 * Window for picking a card for a room; the room number and card list go, with the window, to
 * SelectSettleCardViewModel.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace BN_Base.Views {
    /// <summary>
    /// SelectSettleCardView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectSettleCardView :Window {
        /// <summary>
        /// 选择的卡
        /// </summary>
        public string SelectCard { get; set; }

        public SelectSettleCardView(string roomNo, List<string> cardList) {
            InitializeComponent();
            this.DataContext = new ViewModels.SelectSettleCardViewModel(this, roomNo, cardList);
        }

        void Window_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                // Hide the message
                this.OnCloseFunc();
            }
        }

        /// <summary>
        /// SelectCard is reset to an empty string on both the Enter and close-button paths, so a
        /// caller reading it after these paths sees no card.
        /// </summary>
        public void OnCloseFunc() {
            this.SelectCard = string.Empty;
            // Hide the message
            Close();
        }

        private void OnClickCloseBtn(object sender, RoutedEventArgs e) {
            // Hide the message
            this.OnCloseFunc();
        }
    }
}
