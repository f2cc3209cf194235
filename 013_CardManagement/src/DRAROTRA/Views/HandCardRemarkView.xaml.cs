using DRAROTRA.ViewModels.HandCardRemark;
using System.Windows;
using BN_Utils.Utils.HandCard;

namespace DRAROTRA.Views
{
    /// <summary>
    /// HandCardRemarkView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HandCardRemarkView : Window
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="HandCardRemarkView"/> class.
        /// </summary>
        public HandCardRemarkView(string cardNo)
        {
            InitializeComponent();
            // Created before read mode is set, because this view model is what receives the card
            // reads.
            var viewModel = new HandCardRemarkViewModel(this, cardNo);
            this.DataContext = viewModel;
            //读卡: 读到手牌后交给视图模型
            ActDllHandler.SetReadMode(viewModel);
            // Stops card reads from reaching this view model once the window has closed.
            this.Closed += delegate { ActDllHandler.StopReadMode(); };

            // Escape closes the window the same way the close button does.
            this.KeyDown += (e, o) =>
            {
                if (o.Key == System.Windows.Input.Key.Escape)
                {
                    OnCloseFunc();
                }
            };
        }
        #region Command Handlers
        /// <summary>
        /// Tp 버튼 클릭 처리
        /// </summary>
        private void OnClickTp(object e, RoutedEventArgs o)
        {
        }

        private void OnClickClose(object e, RoutedEventArgs o)
        {
            OnCloseFunc();
        }

        #endregion
        #region Commands
        /// <summary>
        /// 윈도우  종료
        /// </summary>
        public void OnCloseFunc()
        {
            this.Close();
        }
        #endregion
    }
}
