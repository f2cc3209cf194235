/*
 * Reloads the room board and passes a read card to the board's view model.
 */
using BBA01.ViewModels;

namespace BBA01.Views
{
    public partial class BBA01MainView
    {
        /// <summary>
        /// 重新载入房态
        /// </summary>
        public void OnLoadView()
        {
            (DataContext as BBA01MainViewModel)?.RefreshRooms();
        }

        /// <summary>
        /// 读到的手牌 (读卡线程): 房态显示该手牌的房间
        /// </summary>
        public void CheckListenCardKey(object card)
        {
            // Invoke moves the call from the card-reading thread onto the UI thread and blocks
            // that thread until the call returns.
            Dispatcher.Invoke(() => (DataContext as BBA01MainViewModel)?.CheckListenCardKey(card));
        }
    }
}
