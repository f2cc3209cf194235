using System.Windows;
using System.Windows.Controls;

namespace BN_Base.Views {
    // <summary>
    /// 图形元素GraphicsElement
    /// </summary>
    public class Loading :ContentControl {
        public bool IsOpen {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(Loading), new PropertyMetadata(false));

        static Loading() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Loading), new FrameworkPropertyMetadata(typeof(Loading)));
        }
    }
}
