using DRAROTRA.ViewModels.Deposit;
using System.Windows;
using System.Windows.Input;

namespace DRAROTRA.Views
{
    /// <summary>
    /// DepositView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DepositView : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DepositView"/> class.
        /// </summary>
        public DepositView(string cardNo = null)
        {
            InitializeComponent();
            // The view model gets the window so it can close it, plus the card number, which may
            // be null.
            this.DataContext = new DepositViewModel(this, cardNo);

            // Escape closes the window the same way the close button does.
            this.KeyDown += (e, o) =>
            {
                if (o.Key == Key.Escape)
                {
                    OnCloseFunc();
                }
            };
        }
        /// <summary>
        /// DragMove throws unless the left button is down, so only left-button presses start a
        /// drag.
        /// </summary>
        private void MetroWindow_MouseDown(object e, MouseButtonEventArgs o)
        {
            if (o.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        #region Commands
        /// <summary>
        /// Close Window
        /// </summary>
        public void OnCloseFunc()
        {
            this.Close();
        }

        private void OnClickClose(object e, RoutedEventArgs o)
        {
            OnCloseFunc();
        }
        #endregion

        #region Command Handlers
        /// <summary>
        /// Tp 버튼 클릭 처리
        /// </summary>
        private void OnClickTp(object e, RoutedEventArgs o)
        {
        }
        #endregion

    }
}
