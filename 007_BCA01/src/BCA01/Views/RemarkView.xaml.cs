namespace BCA01.Views
{
    using System;
    using System.Windows;
    using Log = BN_Utils.LogHelper;

    /// <summary>
    /// RemarkView.xaml の相互作用ロジック
    /// </summary>
    public partial class RemarkView : Window
    {
        /// <summary>
        /// 備考
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RemarkView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// OKボタン クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            // 備考をクラス変数へ格納
            if (this.remark.Text.Length == 0)
            {
                // Remark is never left null; an empty box stores string.Empty.
                this.Remark = string.Empty;
            }
            else
            {
                this.Remark = this.remark.Text;
            }

            // Remark is set before closing so it can still be read once the window has closed.
            this.OnCloseWindow();
        }

        /// <summary>
        /// 画面を閉じる処理
        /// </summary>
        public void OnCloseWindow()
        {
            // try-catch
            try
            {
                // An exception from Close is logged and not rethrown, so the click handler never
                // throws.
                this.Close();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            finally
            {
                // なにもしない
            }
        }
    } // RemarkView
} // namespace BCA01.Views
