/*
 * Code-behind for the dialog that hosts SpecialCardTypeViewModel. It pre-fills the card-number box
 * and focuses it on load, and it passes itself to the view model, which can then post snackbar
 * text through ShowMessage. Enter or a right click closes the window through OnCloseFunc.
 */
using System.Windows;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using DRAROTRA.ViewModels.SpecialCardType;

namespace DRAROTRA.Views
{
    /// <summary>
    /// SpecialCardTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class SpecialCardTypeView : Window
    {
        bool IsClose = false;
        public SpecialCardTypeView(string cardNo = null)
        {
            InitializeComponent();

            this.KeyDown += delegate (object e, KeyEventArgs o) {
                switch (o.Key)
                {
                    case Key.Enter:
                        this.OnCloseFunc();
                        break;
                    default:
                        break;
                }
            };

            this.MouseRightButtonDown += delegate (object e, MouseButtonEventArgs o)
            {
                if (o.ChangedButton == MouseButton.Right)
                {
                    this.OnCloseFunc();
                }
            };
            base.Loaded += delegate (object e, RoutedEventArgs o)
            {
                this.newCardNo.Focus();
            };

            this.newCardNo.Text = cardNo;
            // Queued messages stay visible for five seconds. ShowMessage relies on this queue
            // being set, because a null queue makes its Enqueue call silently do nothing.
            specialCardTypeSnackeBar.MessageQueue = new SnackbarMessageQueue(System.TimeSpan.FromSeconds(5));
            // The view model receives this window and the same card number, which may be null when
            // the caller passes none.
            this.DataContext = new SpecialCardTypeViewModel(this, cardNo);



        }
        /// <summary>
        /// 提示 (界面的提示条)
        /// </summary>
        public void ShowMessage(string msg)
        {
            specialCardTypeSnackeBar.MessageQueue?.Enqueue(msg);
        }

        public void OnCloseFunc()
        {
            IsClose = true;
            this.Close();
        }
    }
}
