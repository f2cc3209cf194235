/*
 * A price-entry window whose Enter key in the text box parses the typed text into Num and then
 * closes the window. The close button closes it without parsing. Price and Remark are public
 * properties that nothing in this code assigns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Base.Model;
using BN_Utils.Utils;
using MaterialDesignThemes.Wpf;

namespace BCA01.Views
{
    /// <summary>
    /// InputPriceView.xaml 的交互逻辑
    /// </summary>
    public partial class InputPriceView : Window
    {
        public double Price { get; set; }
        public double Num { get; set; }
        public string Remark { get; set; }
        public InputPriceView(string itemName,string itemImg)
        {
            InitializeComponent();
        }

        public void OnCloseWindow() => this.Close();

        private void priceText_LostFocus(object sender, RoutedEventArgs e)
        {
            
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e) => this.OnCloseWindow();

        private void priceText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Num is assigned before any close call, so the parsed value stays readable on the
                // instance after the window has gone. A result of zero or below takes the early
                // return but still closes the window.
                this.Num = Utils.ParseToDouble(this.priceText.Text);
                if (this.Num <= 0)
                {
                    OnCloseWindow();
                    return;
                }
                this.OnCloseWindow();
            }
        }

        private void priceText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }
    }
}
