/*
 * Code-behind for the reservation window. It binds a JsAppointViewModel built with this window,
 * and the close button, Backspace or Escape close it.
 */
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BN_Base.Views
{
    public partial class JsAppointView : Window
    {
        public JsAppointView()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.JsAppoint.JsAppointViewModel(this);
        }


        private void Window_KeyDown(object sender, KeyEventArgs e)
        {


            if (e.Key == Key.Back || e.Key == Key.Escape)
                OnCloseWindow();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }



        /// <summary>
        /// Looks up the first open JsAppointView and calls its closeWindow with true.
        /// JsAppointEditView1 and JsAppointItemView close this window type the same way.
        /// </summary>
        public void OnCloseWindow()
        {
            var window = Application.Current.Windows.OfType<JsAppointView>().FirstOrDefault();
            window.closeWindow(true);
        }
    }
}
