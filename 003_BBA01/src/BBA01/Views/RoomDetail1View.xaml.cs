/*
 * Code-behind for a room detail window whose view model is built from the room id and this window.
 * The close button, ESC and both public close methods end in Window.Close.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using BN_Base.ViewModels;
using BBA01.ViewModels.RoomDetial1;

namespace BBA01.Views
{
    /// <summary>
    /// RoomDetail1View.xaml の相互作用ロジック
    /// </summary>
    public partial class RoomDetail1View : Window
    {
        //. コンストラク
        public RoomDetail1View( string roomId )
        {
            InitializeComponent();

            // Owner is set only when the main window view exists, so the window stays above it.
            if ( EventButler.MainWinViewModel.View != null )
                Owner = EventButler.MainWinViewModel.View;

            //. MVVMモデル
            DataContext = new RoomDetail1ViewModel( this, roomId );
        }
        /// <summary>
        /// The constructor does not set this property; the id given there goes only to the view
        /// model.
        /// </summary>
        public string roomId {
            get; set; }

        //. 消息对话窗口的关闭 OR Esc 按下
        private void btn_Close_Click( object sender, RoutedEventArgs e )
        {
            // The close button and ESC share this one close path.
            OnCloseFunc();
        }

        //. Keyup时のカスタムイベント定義
        //. ESC -> 窗口关闭
        private void Window_PreviewKeyUp( object sender, KeyEventArgs e )
        {
            switch ( e.Key )
            {
                case Key.Escape:
                    OnCloseFunc();
                    break;
            }
        }

        //. 事件処理関数：
        //. 消息对话窗口的关闭 OR Esc 按下
        public void OnCloseFunc()
        {
            this.Close();
        }

        /// <summary>
        /// . 事件処理函数：处理失败时关闭窗口
        /// </summary>
        public void OnCloseAsFailFunc()
        {
            // Closes the window the same way as OnCloseFunc; it gives failure handling its own
            // entry point.
            this.Close();
        }
    }
}
