/*
 * A room-order query window whose DataContext is a QueryRoomOrderViewModel built from this window,
 * the room id and the room uid. Escape closes the window without touching DialogResult, while the
 * close button sets DialogResult to false before closing.
 */
using BN_Utils.Utils;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace BBA01.Views
{
    /// <summary>
    /// QueryRoomOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class QueryRoomOrderView : Window
    {
        // 构造函数
        public QueryRoomOrderView(string roomId, string roomUid)
        {
            InitializeComponent();
            DataContext = new BBA01.ViewModels.QueryRoomOrder.QueryRoomOrderViewModel(this, roomId, roomUid);
        }

        // 返回按键
        private void Window_KeyDown(dynamic e, KeyEventArgs m)
        {
            if (m.Key == Key.Escape)
                Close();
        }

        // 关闭
        private void BtnClose_Click(dynamic e, RoutedEventArgs m)
        {
            DialogResult = false;
            this.Close();
        }
    }
}
