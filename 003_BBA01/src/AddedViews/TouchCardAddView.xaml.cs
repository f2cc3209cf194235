using System.Windows;

namespace BBA01.OpenViews.RoomDetail
{
    /// <summary>
    /// 补手牌
    /// </summary>
    public partial class TouchCardAddView : Window
    {
        public TouchCardAddView(TouchCardAddViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
