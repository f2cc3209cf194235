using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    /// MegerOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class MegerOrderView : Window
    {
        public MegerOrderView(List<string> cardList)
        {
            InitializeComponent();

            // The card list goes to the view model as it is, and this window keeps no reference of
            // its own.
            this.DataContext = new ViewModels.MegerOrder.MegerOrderViewModel(this, cardList);
        }

        /// <summary>
        /// CTRL + W 键 退出窗口
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void Window_KeyUp(object d, KeyEventArgs e)
        {
            // Any combination that includes Control together with W closes the window.
            if ((Keyboard.Modifiers & ModifierKeys.Control) > 0)
            {
                if (e.Key == Key.W)
                {
                    // This window closes without calling hideGaussianBlur, both here and from the
                    // close button.
                    this.Close();
                }
            }
        }
        /// <summary>
        /// 鼠标拖动窗口
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void Grid_MouseLeftButtonDown(object d, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which is true inside this handler. Marking
            // the event handled stops it from bubbling further.
            this.DragMove();
            e.Handled = true;
        }

        /// <summary>
        /// 关闭'合并订单等待窗口'
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object d, RoutedEventArgs e)
        {
            this.Close();

        }
    }
}
