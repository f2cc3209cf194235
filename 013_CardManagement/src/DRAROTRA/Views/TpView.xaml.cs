using System.Windows;
using System.Windows.Input;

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


            base.Loaded += delegate (object e, RoutedEventArgs o)
            {
                this.newCardNo.Focus();
            };
        }
    }
}
