using DRAROTRA.ViewModels;
using BN_Utils.Utils.Window;
using System.Windows;

using System.Windows.Threading;
using BN_Base;
using BN_Base.Views;
using BN_Utils.Utils;
using DRAROTRA;
using System.Windows.Controls;
using System.Windows.Input;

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
