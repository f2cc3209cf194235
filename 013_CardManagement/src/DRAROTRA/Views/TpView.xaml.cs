/*
 * Code-behind for the window bound to TpViewModel. Once the window is loaded it focuses the
 * card-number box, has the view model load its list, and starts card-reading mode. Read mode is
 * stopped through ActDllHandler when the window closes. Escape or a right click closes the window.
 */
using System.Windows;
using System.Windows.Input;
using BN_Utils.Utils.HandCard;
using DRAROTRA.ViewModels.TP;

namespace DRAROTRA.Views
{
    /// <summary>
    /// TpView.xaml 的交互逻辑
    /// </summary>
    public partial class TpView : Window
    {
        bool IsClose = false;
        public TpView()
        {
            InitializeComponent();
            this.viewModel = new TpViewModel(this);
            this.DataContext = this.viewModel;
            // Hooking Closed stops read mode whichever path closes the window, whether Escape, a
            // right click or the title bar.
            this.Closed += (e, o) => ActDllHandler.StopReadMode();

            this.KeyDown += delegate (object e, KeyEventArgs o) {
                switch (o.Key)
                {
                    case Key.Escape:
                        this.Close();
                        break;
                    default:
                        break;
                }
            };

            this.MouseRightButtonDown += delegate (object e, MouseButtonEventArgs o)
            {
                if (o.ChangedButton == MouseButton.Right)
                {
                    this.Close();
                }
            };


            // This work is deferred to Loaded so the controls exist before focus is set. The list
            // is loaded before reading mode begins.
            base.Loaded += delegate (object e, RoutedEventArgs o)
            {
                this.newCardNo.Focus();
                //套票列表, 读卡
                this.viewModel.InitTpList();
                this.viewModel.StartReadingCardMode();
            };
        }

        private TpViewModel viewModel;
    }
}
