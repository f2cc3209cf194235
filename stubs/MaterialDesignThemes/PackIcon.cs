// Stands in for MaterialDesignThemes.Wpf.PackIcon and PackIconKind (MaterialDesignThemes package, not served here).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>The icons the program names.</summary>
    public enum PackIconKind
    {
        /// <summary>
        /// This stub lists only four kinds, whereas the real PackIconKind enum names thousands of
        /// icons.
        /// </summary>
        Null,
        AccountBoxOutline,
        ArtistOutline,
        Close,
    }

    /// <summary>Draws the icon of Kind (24x24 geometry) in its Foreground.</summary>
    public class PackIcon : Control
    {
        private static readonly Dictionary<PackIconKind, string> Paths = new Dictionary<PackIconKind, string>
        {
            [PackIconKind.AccountBoxOutline] = "F0 M3,3 H21 V21 H3 Z M5,5 V19 H19 V5 Z M12,6.5 A3,3 0 1 1 11.99,6.5 Z M7,17.5 C7,14.5 10,13.5 12,13.5 C14,13.5 17,14.5 17,17.5 Z",
            [PackIconKind.ArtistOutline] = "F0 M12,2 A5,5 0 1 1 11.99,2 Z M12,4 A3,3 0 1 1 11.99,4 Z M4,22 C4,16 8,14 12,14 C16,14 20,16 20,22 Z M6,20 C6.5,17 9,16 12,16 C15,16 17.5,17 18,20 Z",
            [PackIconKind.Close] = "M5,6.4 L6.4,5 12,10.6 17.6,5 19,6.4 13.4,12 19,17.6 17.6,19 12,13.4 6.4,19 5,17.6 10.6,12 Z",
        };

        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register(nameof(Kind), typeof(PackIconKind), typeof(PackIcon),
                new PropertyMetadata(PackIconKind.Null, (d, e) => ((PackIcon)d).SetValue(DataPropertyKey,
                    Paths.TryGetValue((PackIconKind)e.NewValue, out string path) ? Geometry.Parse(path) : null)));
        private static readonly DependencyPropertyKey DataPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(Data), typeof(Geometry), typeof(PackIcon), new PropertyMetadata(null));
        public static readonly DependencyProperty DataProperty = DataPropertyKey.DependencyProperty;

        static PackIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(typeof(PackIcon)));
        }

        public PackIconKind Kind { get => (PackIconKind)GetValue(KindProperty); set => SetValue(KindProperty, value); }
        public Geometry Data => (Geometry)GetValue(DataProperty);
    }
}
