using System.Windows;
using System.Windows.Controls;
using BBA01.Models;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfChgRoomFinishView.xaml 的交互逻辑
    /// </summary>
    public partial class KfChgRoomFinishView : Window
    {
        public KfChgRoomFinishView(KfDRoomModel model)
        {
            InitializeComponent();
            new KfChgRoomFinishViewModel(this, model);
        }
    }
}
