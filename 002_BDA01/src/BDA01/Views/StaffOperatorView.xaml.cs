/*
 * Shows the bed-assignment window for one staff number, type ID and type mode, backed by a
 * StaffOperatorViewModel that is refreshed on load and removed from the default messenger on
 * close; RoomNo lets another window write a changed room back into it.
 */
using BDA01.Messages;
using BN_Base.Messaging;
using BDA01.ViewModels.StaffOperator;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BDA01.Views
{
    /// <summary>
    /// 分配床位界面视图
    /// </summary>
    public partial class StaffOperatorView : Window
    {

        /// <summary>
        /// 创建分配床位界面的视图
        /// </summary>
        /// <param name="staffNo"></param>
        /// <param name="typeId"></param>
        /// <param name="typeMode"></param>
        public StaffOperatorView(string staffNo, string typeId, int typeMode)
        {
            InitializeComponent();
            var vm = new StaffOperatorViewModel(staffNo, typeId, typeMode);
            this.DataContext = vm;
            this.Loaded += (o, s) => vm.Refresh();
            // Unregistering on Closed keeps the default messenger from delivering messages to a
            // view model whose window is gone.
            this.Closed += (o, s) => Messenger.Default.Unregister(vm);
        }

        /// <summary>
        /// 钟工的房间号 (换房窗口改后写回)
        /// </summary>
        public string RoomNo
        {
            get { return ((StaffOperatorViewModel)this.DataContext).StaffInfo?.roomNo; }
            set
            {
                var vm = (StaffOperatorViewModel)this.DataContext;
                if (vm.StaffInfo != null)
                {
                    vm.StaffInfo.roomNo = value;
                    // Raising StaffInfo makes bindings on that object read roomNo again; with no
                    // StaffInfo loaded the set is ignored and the get returns null.
                    vm.RaisePropertyChanged("StaffInfo");
                }
            }
        }

        private void ListView_MouseWheel(object o, MouseWheelEventArgs s)
        {
            // Scrolling only happens when the bar's visibility is exactly Visible, and each wheel
            // event moves 50 units regardless of its delta size: positive delta scrolls up, other
            // values scroll down.
            if (scrollViewer.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
            {
                if (s.Delta > 0)
                {
                    this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset - 50);
                }
                else
                {
                    this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset + 50);
                }
            }
        }

        private void listView_KeyDown(object o, KeyEventArgs s)
        {
            if (Key.Enter == s.Key)
            {
                s.Handled = true;
            }
        }

        private void btn_close_MouseDown(object o, MouseButtonEventArgs s)
        {
            Close();
        }

        private void btn_close_Click(object o, RoutedEventArgs s)
        {
            this.DialogResult = false;
        }
    }
}
