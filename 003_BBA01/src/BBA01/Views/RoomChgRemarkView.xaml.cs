/*
 * Code-behind for a window that edits a room's change remark, owned by the main window when one
 * exists. Closing goes through the close button's command, and OnCloseFunc clears pending snackbar
 * messages before closing the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BN_Base.Utils;
using BCA01.ViewModels;
using BBA01.ViewModels;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// RoomChgRemarkView.xaml の相互作用ロジック
    /// </summary>
    public partial class RoomChgRemarkView : Window
    {
        //. コンストラク
        public RoomChgRemarkView( string roomId )
        {
            InitializeComponent();

            // Owner is set only when the main window view exists; an owned window stays above its
            // owner and minimizes with it.
            if ( EventButler.MainWinViewModel.View != null )
                Owner = EventButler.MainWinViewModel.View;

            // The view model receives this window so that it can reach it.
            DataContext = new RoomChgRemarkViewModel( this, roomId );
        }

        //. Keyup時のカスタムイベント定義
        //. ESC -> 関閉按鍵効果
        private void Window_PreviewKeyUp( object sender, KeyEventArgs e )
        {
            switch( e.Key )
            {
                case Key.Escape:
                    // ESC runs the same command, with the same parameter, as the close button, so
                    // both close paths behave alike.
                    btn_Close.Command.Execute( btn_Close.CommandParameter );
                    break;
            }
        }

        //. 按下关闭or ESC按键时的处理
        public void OnCloseFunc()
        {
            //. 清空消息队列
            chgRemarkSnackeBar.MessageQueue.Clear();

            // Clearing the message queue first drops any queued snackbar messages before the
            // window closes.
            this.Close();
        }

        //. 输入框获取焦点
        private void porRemark_Loaded( object sender, RoutedEventArgs e )
        {
            // Focus is placed on the remark box once its container has loaded, so typing can start
            // at once.
            remark.Focus();
        }
    }
}
