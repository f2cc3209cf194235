using System.Windows;
using System.Windows.Input;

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



        }
        public void OnCloseFunc()
        {
            IsClose = true;
            this.Close();
        }
    }
}
