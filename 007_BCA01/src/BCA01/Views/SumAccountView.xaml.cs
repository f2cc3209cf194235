/*
 * Shows the account summary window. Its close button closes the window, runs a blocking garbage
 * collection and then reactivates the application's main window. Mouse wheel turns over its scroll
 * viewer scroll by a fixed step. Enter in a time picker runs the submit command of the
 * SumAccountViewModel found in DataContext, which this class never assigns itself.
 */
namespace BCA01.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Log = BN_Utils.LogHelper;

    /// <summary>
    /// SumAccountView.xaml の相互作用ロジック
    /// </summary>
    public partial class SumAccountView : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SumAccountView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Windowを閉じる
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">送信イベント</param>
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            // Windowを閉じる
            this.OnCloseWindow();
        }

        /// <summary>
        /// Windowを閉じる
        /// </summary>
        private void OnCloseWindow()
        {
            // try-catch
            try
            {
                this.Close();

                // GCを実行して、メモリを解放
                GC.Collect();
                // Collecting and waiting come after Close so that the closed window's objects can
                // be reclaimed before focus returns.
                GC.WaitForPendingFinalizers();

                // ウィンドウにフォーカスが当たった状態にする
                Window activeWindow = Application.Current.MainWindow;
                // MainWindow may be null, in which case no window is activated; otherwise focus
                // goes back to it.
                activeWindow?.Activate();
            }
            catch (Exception ex)
            {
                // Any failure in closing, collecting or activating is logged and not rethrown, and
                // the steps after the failing one are skipped.
                Log.Error(ex);
            }
            finally
            {
                // なにもしない
            }
        }

        /// <summary>
        /// マウスホイール操作
        /// </summary>
        /// <param name="d">送信元</param>
        /// <param name="e">送信イベント</param>
        private void ScrollViewer_MouseWheel(object d, MouseWheelEventArgs e)
        {
            // スクロールビューアーへの処理
            if (d is ScrollViewer scrollViewer)
            {
                // The same fixed step of 54 per notch is used here; the direction depends only on
                // the sign of Delta.
                var amount = 54;
                if (e.Delta < 0)
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + amount);
                    e.Handled = true;
                }
                else
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - amount);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// TimePicker_KeyDown
        /// </summary>
        /// <param name="d">送信元</param>
        /// <param name="e">送信イベント</param>
        private void TimePicker_KeyDown(object d, KeyEventArgs e)
        {
            // エンターキーを押したとき: その期間で照会する
            if (e.Key == Key.Enter)
            {
                (this.DataContext as ViewModels.SumAccountViewModel)?.OnClickSubmitCommand.Execute(null);
            }
        }
    } // SumAccountView
} // namespace BCA01.Views
