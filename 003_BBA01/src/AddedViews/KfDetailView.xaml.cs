using System.Windows;
using System.Windows.Controls;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// KfDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class KfDetailView : Window
    {
        public KfDetailView(string roomUid)
        {
            InitializeComponent();
            DataContext = new KfDetailViewModel(this, roomUid);
        }
    }
}
