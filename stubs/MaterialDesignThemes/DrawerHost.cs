// Stands in for MaterialDesignThemes.Wpf.DrawerHost (MaterialDesignThemes package, not served here).
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>Shows RightDrawerContent at the right edge over the content while IsRightDrawerOpen.</summary>
    public class DrawerHost : ContentControl
    {
        /// <summary>
        /// Only a right drawer exists in this stub, whereas the real DrawerHost also has left, top
        /// and bottom drawers with their own open flags.
        /// </summary>
        public static readonly DependencyProperty IsRightDrawerOpenProperty =
            DependencyProperty.Register(nameof(IsRightDrawerOpen), typeof(bool), typeof(DrawerHost),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty RightDrawerContentProperty =
            DependencyProperty.Register(nameof(RightDrawerContent), typeof(object), typeof(DrawerHost));

        static DrawerHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawerHost), new FrameworkPropertyMetadata(typeof(DrawerHost)));
        }

        public bool IsRightDrawerOpen { get => (bool)GetValue(IsRightDrawerOpenProperty); set => SetValue(IsRightDrawerOpenProperty, value); }
        public object RightDrawerContent { get => GetValue(RightDrawerContentProperty); set => SetValue(RightDrawerContentProperty, value); }
    }
}
