/*
 * Room number prompt: Enter or the close button try to close it, but it closes only after the
 * typed number passes a room check, leaving the accepted value in RoomNo for the caller.
 */
using System.Windows;
using System.Windows.Input;

namespace BN_Base.Views {
    /// <summary>
    /// RoomInputView.xaml 的交互逻辑
    /// </summary>
    public partial class RoomInputView {
        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo { get; set; }

        public RoomInputView() {
            InitializeComponent();
            this.DataContext = new ViewModels.RoomInputViewModel(this);
        }

        void Window_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                // Enter on an empty box does nothing, while the close button still runs the check.
                if (string.IsNullOrEmpty(NewRoomNo.Text)) {
                    return;
                }

                // Hide the message
                this.OnCloseWindow();
            }
        }

        private void OnClickCloseBtn(object sender, RoutedEventArgs e) {
            // Hide the message
            this.OnCloseWindow();
        }

        /// <summary>
        /// 窗口关闭方法
        /// </summary>
        public void OnCloseWindow() {
            // Cleared first so a failed check leaves RoomNo null; a result of 0 means accepted,
            // and any other value keeps the window open.
            this.RoomNo = null;
            RoomInputNotificationView roomInputNotificationViewView = new RoomInputNotificationView(null, RoomSnackeBar);

            int result = roomInputNotificationViewView.CheckRoom(NewRoomNo.Text);

            if (0 != result) {
                return;
            }
            this.RoomNo = NewRoomNo.Text;

            Close();
        }

    }
}
