/*
 * Displays a panel bound to the OpenRoom2ViewModel it receives and has no logic beyond setting
 * that DataContext after InitializeComponent.
 */
using BBA01.ViewModels.OpenRoom2;
using System.Windows;
using System.Windows.Controls;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// OccupyRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class OccupyRoomView : UserControl
    {
        public OccupyRoomView(OpenRoom2ViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
