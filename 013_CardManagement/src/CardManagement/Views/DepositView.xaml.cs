using DRAROTRA.ViewModels;
using BN_Utils.Utils.Window;
using System.Windows;
using DRAROTRA.Core.Models;
using DRAROTRA.IServices;
using BN_Base.Views;
using BN_Utils.Utils;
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

            this.KeyDown += (e, o) =>
            {
                if (o.Key == Key.Escape)
                {
                    OnCloseFunc();
                }
            };
        }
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
