using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels.DealRoomCalling;

namespace BBA01.Views
{
    /// <summary>
    /// DealCallingView.xaml 的交互逻辑
    /// </summary>
    public partial class DealCallingView : Window
    {
        public DealCallingView(string roomNo, string roomId)
        {
            InitializeComponent();
            DataContext = new DealCallingViewModel(this, roomNo, roomId);
        }
    }
}
