/*
 * Shows a quantity prompt prefilled with a given number, and on the button click parses the typed
 * text back into refundNum before closing. The constructor sets both the property and the text
 * box, so a caller reading refundNum after the window closes gets the typed value if it parsed, or
 * the starting value otherwise. Text that fails to parse keeps the window open with a snackbar
 * message.
 */
namespace BCA01.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using BCA01.ExtensionMethods;
    using Log = BN_Utils.LogHelper;

    /// <summary>
    /// 数量を変更、もしくは返品数を指定する画面
    /// </summary>
    public partial class RefundNumView : Window
    {
        /// <summary>
        /// 入力数量
        /// </summary>
        public double refundNum { get; set; }

        /// <summary>
        /// 数字键盘关闭时的回调 (true: 确定)
        /// </summary>
        public Action<object> EndCallBack { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="num">注文数量</param>
        public RefundNumView(double num)
        {
            this.InitializeComponent();

            // 初期値を表示して、入力にフォーカスを当てる
            this.refundNum = num;
            // The default constructor passes 0, so the box then starts with "0".
            this.refundText.Text = num.ToString();
            this.refundText.Focus();
            // Selecting the whole text lets the first keystroke replace the initial value instead
            // of appending to it.
            this.refundText.SelectAll();
        }

        /// <summary>
        /// コンストラクタ (数量 0)
        /// </summary>
        public RefundNumView() : this(0)
        {
        }

        /// <summary>
        /// 戻るボタン押下時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            var refundNum = MyTools.ToZenDoubleOrNull(this.refundText.Text);

            // パースに失敗した場合は、メッセージを表示して、フォーカスを戻して、終了
            if (refundNum == null)
            {
                this.refundNumSnackeBar.Message.Content = MyMessages.ErISInt(MyMessages.CountedAmount);
                // Setting false before true makes each error a fresh activation, so the bar
                // reappears even while it is still showing from an earlier failure.
                _ = this.refundNumSnackeBar.IsActive = false;
                _ = this.refundNumSnackeBar.IsActive = true;
                this.refundText.Focus();
                return;
            }

            // 正常な値の時のみ更新
            if (refundNum is double refundNumD)
            {
                this.refundNum = refundNumD;
            }

            this.OnCloseWindow();
        }

        /// <summary>
        /// Windowを閉じる処理
        /// </summary>
        public void OnCloseWindow()
        {
            // try-catch
            try
            {
                // Close failures are logged and swallowed, so callers never see them.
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
    } // RefundNumView
} // namespace BCA01.Views
