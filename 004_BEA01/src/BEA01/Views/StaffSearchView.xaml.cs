/*
 * A staff search and authorization window titled by the caller and backed by StaffSearchViewModel.
 * Mouse-wheel input scrolls the list one line at a time. Closing fetches the current auth record,
 * updates it by its id with an empty callback, and then closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MaterialDesignThemes.Wpf;

using Utility.Tool.Controls;


using BEA01.Models;

namespace BEA01.Views {
    /// <summary>
    /// 員工查詢授權
    /// </summary>
    public partial class StaffSearchView : Window {

        #region Init View

        public StaffSearchView(string title) {
            InitializeComponent();
            DataContext = new BCA01.ViewModels.SearchStaff.StaffSearchViewModel(this, title);

            //以最小化再啟開啟時設為最上方 
            this.Activated += (d, e) => {
                this.Topmost = true;
                this.Topmost = false;
            };
        }
        #endregion

        #region Event Handler

        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e) {
            ScrollViewer scrv = (ScrollViewer)sender;
            // Only the sign of Delta matters; each wheel event moves a single line regardless of
            // how far the wheel turned.
            if (e.Delta > 0) {
                scrv.LineUp();
            } else {
                scrv.LineDown();
            }
        }
        #endregion

        private void Btn_close_Click(object sender, RoutedEventArgs e) {
            OnCloseFunc();
        }


        public void OnCloseFunc() {
            BE680502Service service = new BE680502Service();
            AuthRecord record = service.getRecord();

            // Close is called as soon as updateById returns; the empty callback does nothing with
            // the result.
            service.updateById(record.getId(), (r) => {
            });

            // An exception from Close is logged rather than rethrown, so OnCloseFunc itself does
            // not throw from closing.
            try {
                Close();
            } catch (Exception ex) {
                LogIO.Note(ex);
            }
        }
    }
}
