/*
 * Custom WPF control exposing a bindable IsOpen flag; its appearance comes from a default style in
 * this assembly's generic theme dictionary, as ThemeInfo directs.
 */
using System.Windows;
using System.Windows.Controls;

// Loading 的模板在 Themes/Generic.xaml
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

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

        /// <summary>
        /// Sets the default style key to Loading, so WPF applies this control's theme style rather
        /// than the ContentControl one.
        /// </summary>
        static Loading() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Loading), new FrameworkPropertyMetadata(typeof(Loading)));
        }
    }
}
