using System.Windows;
using System.Windows.Input;

namespace DRAROTRA.Views
{
    /// <summary>
    /// SpecialRemarkView.xaml 的交互逻辑
    /// </summary>
    public partial class SpecialRemarkView : Window
    {
        bool isClose = false;
        public SpecialRemarkView(string cardNo, string cardId)
        {
            InitializeComponent();

            this.KeyDown += delegate (object e, KeyEventArgs o) {
                switch (o.Key)
                {
                    case Key.Enter:
                        this.OnCloseWindow();
                        break;
                    default:
                        break;
                }
            };

            this.MouseRightButtonDown += delegate (object e, MouseButtonEventArgs o)
            {
                if (o.ChangedButton == MouseButton.Right)
                {
                    this.OnCloseWindow();
                }
            };
            base.Loaded += delegate (object e, RoutedEventArgs o)
            {
                this.remark.Focus();
            };

        }
        public void OnCloseWindow()
        {
            isClose = true;
            this.Close();
        }
    }
}
