/*
 * Numeric keypad dialog. Callers open it modally and read InputNo after it closes, as
 * JsAppointEditView1 does for its count boxes. Its view model receives the window, title, total
 * and starting number.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BN_Base.Views
{
    public partial class KeyboardNumView : Window
    {
        /// <summary>
        /// Starts at 0 and goes back to the caller unchanged unless something sets it before the
        /// window closes.
        /// </summary>
        double inputNo = 0;
        public double InputNo {
            get { return inputNo; }
            set { inputNo = value; }
        }

        public KeyboardNumView(string title = "",double total = 0,double defaultNum = 0)
        {
            InitializeComponent();
            this.DataContext = new ViewModels.KeyBoardNumViewModel(this, title, total, defaultNum);
            // With a title of a colour string, a colon and a name, the part before the first colon
            // becomes the window border colour. A title without a colon keeps the default border.
            if (title.Contains(":"))
            {
                main.BorderBrush = BrushUtil.Conver2SolidColorBrush(title.Split(':')[0]);
            }
        }
       

        /// <summary>
        /// 设为TRUE并关闭窗口
        /// </summary>
        public void OnCloseAsTrue()
        {
            this.closeWindow(true);
        }


        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also closes through OnCloseAsTrue, so the caller still reads whatever InputNo
            // holds.
            var button = sender as Button;
            button.IsEnabled = false;
            this.OnCloseAsTrue();
            button.IsEnabled = true;
        }
    }
}
