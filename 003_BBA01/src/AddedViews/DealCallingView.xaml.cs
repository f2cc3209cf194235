/*
 * A window listing a room's calls and handling them. Its view model is built from this window, the
 * room number and the room id, and the list is fetched once the window has loaded.
 */
using System.Windows;
using System.Windows.Data;
using BBA01.ViewModels.DealRoomCalling;

namespace BBA01.Views
{
    /// <summary>
    /// DealCallingView.xaml 的交互逻辑: 房间的呼叫列表与处理
    /// </summary>
    public partial class DealCallingView : Window
    {
        private readonly DealCallingViewModel vm;

        public DealCallingView(string roomNo, string roomId)
        {
            InitializeComponent();
            DataContext = vm = new DealCallingViewModel(this, roomNo, roomId);
            //处理呼叫在后台线程刷新列表
            BindingOperations.EnableCollectionSynchronization(vm.SourceCallingItem, vm.SourceCallingItem);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The list is fetched on Loaded, so it fills a window that is already shown, using the
            // room id held by the view model.
            vm.GetCallingDetail(vm.RoomId);
        }

        private void OnClickClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
