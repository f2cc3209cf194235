/*
 * Single-room window that builds its view model and loads the room's data before binding. While
 * the window is open, hand-card reads go to that view model.
 */
using System.Windows;
using BBA01.ViewModels.OpenRoom1;
using BN_Utils.Utils.HandCard;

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
            viewModel.InitUIData(roomId);
            DataContext = viewModel;
            //打开时读手牌, 关闭时停止
            Loaded += (s, e) => ActDllHandler.SetReadMode(viewModel);
            Closed += (s, e) =>
            {
                // The reader is stopped only if this view model still owns it, so a read mode that
                // another window set is left running.
                if (ActDllHandler.Execute == viewModel)
                    ActDllHandler.StopReadMode();
            };
        }

        /// <summary>
        /// The clean button calls the view model's clean action with no parameter.
        /// </summary>
        private void OnCleanRoom(object sender, RoutedEventArgs e)
        {
            (DataContext as OpenRoom1ViewModel)?.CleanRoomFunc(null);
        }
    }
}
