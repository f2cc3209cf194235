/*
 * Hosts the table selection screen. Its view model receives the window itself, and the chosen work
 * area is exposed through selectedWorkArea. OnCloseWindow closes the window and forces a garbage
 * collection.
 */
namespace BCA01.Views
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// テーブル選択を行う画面
    /// </summary>
    public partial class SelectSelAreaView : Window
    {
        /// <summary>
        /// 選択したテーブル
        /// </summary>
        public BN_Base.Model.WorkAreaModel selectedWorkArea { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectSelAreaView()
        {
            this.InitializeComponent();
            this.DataContext = new ViewModels.SelectSelAreaViewModel(this);
        }

        /// <summary>
        /// ウィンドウクローズ時の処理
        /// </summary>
        public void OnCloseWindow()
        {
            // Windowを閉じる
            this.Close();

            // GCを実行して、メモリを解放
            GC.Collect();
            // Waits until the finalizers queued by the collection above have run, so that cleanup
            // finishes before the caller continues.
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// マウスホイール操作
        /// </summary>
        /// <remarks>
        /// ScrollBarを直接触るとイベントが来ないので、エリア上にカーソルを乗せた状態でホイール操作を行ったら、スクロールするようにする措置。
        /// </remarks>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // スクロールビューアーへの処理
            if (sender is System.Windows.Controls.ScrollViewer scrollViewer)
            {
                // Each wheel notch moves a fixed 54 units regardless of the size of e.Delta; a
                // negative Delta (wheel turned toward the user) scrolls down, and zero or positive
                // scrolls up.
                var amount = 54;
                if (e.Delta < 0)
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + amount);
                    // Marking the event handled stops it from bubbling to enclosing elements that
                    // might scroll too.
                    e.Handled = true;
                }
                else
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - amount);
                    e.Handled = true;
                }
            }
        }
    }
}
