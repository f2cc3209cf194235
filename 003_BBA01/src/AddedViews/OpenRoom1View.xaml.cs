using System.Windows;
using BBA01.ViewModels.OpenRoom1;

namespace BBA01.Views
{
    /// <summary>
    /// 单房作业: 开房 (钟点), 清洁, 方案, 占用, 手牌
    /// </summary>
    public partial class OpenRoom1View : Window
    {
        public OpenRoom1View(string roomId)
        {
            InitializeComponent();
            var viewModel = new OpenRoom1ViewModel(this);
            DataContext = viewModel;
            viewModel.InitUIData(roomId);
        }

        private void OnCleanRoom(object sender, RoutedEventArgs e)
        {
            (DataContext as OpenRoom1ViewModel)?.CleanRoomFunc(null);
        }
    }
}
