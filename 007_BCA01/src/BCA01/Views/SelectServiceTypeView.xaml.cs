namespace BCA01.Views
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Log = BN_Utils.LogHelper;

    /// <summary>
    /// サービス区分選択画面
    /// </summary>
    public partial class SelectServiceTypeView : Window
    {
        /// <summary>
        /// 商品小分類の足りているか、足りていないか
        /// </summary>
        public string overFlg { get; set; } = string.Empty;

        /// <summary>
        /// サービス区分 1:店内飲食, 2:テイクアウト, 3:配達
        /// </summary>
        public string serviceType { get; set; } = string.Empty;

        /// <summary>
        /// 社員No
        /// </summary>
        public string staffNo { get; set; } = string.Empty;

        /// <summary>
        /// プッシュ先のタブレットナンバー
        /// </summary>
        public string pushNo { get; set; } = string.Empty;

        /// <summary>
        /// 画面の ViewModel
        /// </summary>
        public ViewModels.SelectServiceTypeViewModel ViewModel { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectServiceTypeView()
        {
            this.InitializeComponent();

            // 変数の初期化
            this.serviceType = string.Empty;
        }

        /// <summary>
        /// キー押したときのイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void SelectServiceTypeView_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // エンターキーを押したときも閉じる
                case Key.Enter:
                    // Enter goes through the same handler as the buttons, passing the key event as
                    // the routed event args, so it only closes the window.
                    Button_Click(sender, e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ボタン クリックイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // This handler sets none of serviceType, staffNo, pushNo or overFlg; they keep
            // whatever values they hold when the window closes.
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
                // An exception from Close is logged and not rethrown, so neither the key handler
                // nor the click handler throws.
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
    } // SelectServiceTypeView
} // namespace BCA01.Views
