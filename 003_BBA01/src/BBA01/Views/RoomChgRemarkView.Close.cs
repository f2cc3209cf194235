/*
 * Closing the view runs its OnCloseFunc.
 */
using System.Windows;

namespace BBA01.Views
{
    public partial class RoomChgRemarkView
    {
        private void OnClose(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
        }
    }
}
