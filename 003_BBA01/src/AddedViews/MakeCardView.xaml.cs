/*
 * Room card making panel, bound to a view model supplied by the caller.
 */
using System.Windows.Controls;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// 制房卡面板
    /// </summary>
    public partial class MakeCardView : UserControl
    {
        public MakeCardView(MakeCardViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
