/*
 * Code-behind for an assignment window whose view model receives this window, a mode and an
 * optional room number. The window can be dragged with the left mouse button and closes on
 * Backspace or Escape.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;

namespace BN_Base.Views
{
    public partial class JsAssignView : Window
    {
        public JsAssignView(int mode, string roomNo = null)
        {
            InitializeComponent();
            this.DataContext = new ViewModels.JsAssign.JsAssignViewModel(this, mode, roomNo);

            // The room number box is filled only when a number is passed. Otherwise it keeps its
            // initial content.
            if(roomNo != null)
                txtRoomNo.Text= roomNo;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Escape)
                OnCloseFunc();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
            
        }

        /// <summary>
        /// Closes the first open JsAssignView found by calling its closeWindow with true.
        /// </summary>
        public void OnCloseFunc()
        {
            var window = Application.Current.Windows.OfType<JsAssignView>().FirstOrDefault();
            window.closeWindow(true);
        }
    }
}
