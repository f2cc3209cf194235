// Stands in for MaterialDesignThemes.Wpf ColorZone, PopupBox, HintAssist and PasswordBoxAssist
// (MaterialDesignThemes package, not served here).
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Only two modes here; the library's ColorZoneMode has more, such as PrimaryMid and Dark.
    /// </summary>
    public enum ColorZoneMode
    {
        Light,
        Accent,
    }

    /// <summary>A rounded panel coloured by Mode.</summary>
    public class ColorZone : ContentControl
    {
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register(nameof(Mode), typeof(ColorZoneMode), typeof(ColorZone));
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(ColorZone));

        static ColorZone()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorZone), new FrameworkPropertyMetadata(typeof(ColorZone)));
        }

        public ColorZoneMode Mode { get => (ColorZoneMode)GetValue(ModeProperty); set => SetValue(ModeProperty, value); }
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    /// <summary>Named in XAML with no popup content set.</summary>
    public class PopupBox : ContentControl
    {
    }

    /// <summary>Hint: shown in grey inside an empty TextBox.</summary>
    public static class HintAssist
    {
        public static readonly DependencyProperty HintProperty =
            DependencyProperty.RegisterAttached("Hint", typeof(object), typeof(HintAssist), new PropertyMetadata(null, OnHintChanged));

        public static object GetHint(DependencyObject element) => element.GetValue(HintProperty);
        public static void SetHint(DependencyObject element, object value) => element.SetValue(HintProperty, value);

        private static void OnHintChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a TextBox gets a hint in this stub, drawn by a grey adorner; the library shows
            // hints through its control styles on other controls too, such as ComboBox and
            // PasswordBox.
            if (d is TextBox box && e.OldValue == null)
                box.Loaded += (s, a) =>
                {
                    AdornerLayer layer = AdornerLayer.GetAdornerLayer(box);
                    if (layer != null && !(layer.GetAdorners(box) ?? new Adorner[0]).OfType<HintAdorner>().Any())
                        layer.Add(new HintAdorner(box));
                };
        }

        private class HintAdorner : Adorner
        {
            public HintAdorner(TextBox box) : base(box)
            {
                IsHitTestVisible = false;
                box.TextChanged += (s, e) => InvalidateVisual();
                box.IsVisibleChanged += (s, e) => InvalidateVisual();
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                var box = (TextBox)AdornedElement;
                if (box.Text.Length > 0 || !box.IsVisible) return;
                // The hint is drawn as its string here; the library can show any object as hint
                // content.
                var text = new FormattedText(Convert.ToString(GetHint(box)), CultureInfo.CurrentUICulture, box.FlowDirection,
                    new Typeface(box.FontFamily, box.FontStyle, box.FontWeight, box.FontStretch), box.FontSize, Brushes.Gray,
                    VisualTreeHelper.GetDpi(this).PixelsPerDip);
                drawingContext.DrawText(text, new Point(box.BorderThickness.Left + box.Padding.Left + 2, (box.ActualHeight - text.Height) / 2));
            }
        }
    }

    /// <summary>Password: carries a PasswordBox's text both ways (bind it TwoWay).</summary>
    public static class PasswordBoxAssist
    {
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordBoxAssist),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        static PasswordBoxAssist()
        {
            EventManager.RegisterClassHandler(typeof(PasswordBox), PasswordBox.PasswordChangedEvent, new RoutedEventHandler((s, e) =>
            {
                var box = (PasswordBox)s;
                if (box.ReadLocalValue(PasswordProperty) != DependencyProperty.UnsetValue && GetPassword(box) != box.Password)
                    box.SetCurrentValue(PasswordProperty, box.Password);
            }));
        }

        public static string GetPassword(DependencyObject element) => (string)element.GetValue(PasswordProperty);
        public static void SetPassword(DependencyObject element, string value) => element.SetValue(PasswordProperty, value);

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PasswordBox box && box.Password != (string)(e.NewValue ?? ""))
                box.Password = (string)e.NewValue ?? "";
        }
    }
}
