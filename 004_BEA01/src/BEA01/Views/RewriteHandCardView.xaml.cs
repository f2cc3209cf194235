/*
 * A window that lists hand-held cards and rewrites them from the given card dictionary. The
 * constructor builds the view model from the window and cardList and binds it. Once the window
 * loads, the reader receives that same view model and list on a background task. The close button
 * asks for confirmation through the shared message box before closing. Escape closes the window
 * without asking.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MaterialDesignThemes.Wpf;


namespace BEA01.Views {
    public partial class RewriteHandCardView : Window {

        public RewriteHandCardView(Dictionary<string,string> cardList) {
            InitializeComponent();
            var viewModel = new BEA01.ViewModels.RewriteHandCard.RewriteHandCardViewModel(this, cardList);
            DataContext = viewModel;
            // Task.Run keeps the card read and rewrite off the UI thread so the window can finish
            // showing first; the null-conditional skips the work entirely when Reader is null.
            Loaded += (d, e) => System.Threading.Tasks.Task.Run(() => BN_Utils.Utils.HandCard.ActDllHandler.Reader?.ReadAndRewriteCard(viewModel, cardList));

            // Clearing the content after the snackbar hides means the next message does not
            // briefly show the old text.
            rewriteHandCardSnackeBar.Hidden += (d, e) => {
                Snackbar snack = d as Snackbar;
                snack.Message.Content = string.Empty;
            };

            //以最小化再啟開啟時設為最上方 
            this.Activated += (d, e) => {
                // Setting Topmost on and then off brings the window to the front without leaving
                // it pinned above other windows.
                this.Topmost = true;
                this.Topmost = false;
            };
        }

        #region Event Handler

        private void Window_KeyDown(object d, KeyEventArgs e) {
            switch (e.Key) {
                case Key.Escape:
                    OnCloseWindow();
                    break;
            }
        }

        public void OnCloseWindow() {
            this.Close();
        }

        #endregion

        private void Btn_close_Click(object sender, RoutedEventArgs e) {
            // Message, custom text and both callbacks are set on the shared XF instance before
            // msgBox.Show, so they must be registered first. Only the "yes" callback closes the
            // window; "no" just logs.
            MsgBoxViewModel.XF.setMessage("提示訊息", "訊息編號 xxx 是否要提早結束營業？");
            MsgBoxViewModel.XF.setCustomMessage("下午5時，您還有xxx張手持鈔券尚未清點。若確定結束營業將直接繳回原幣狀態。");
            MsgBoxViewModel.XF.SetCallback(() => {
                LogIO.Write(GlobalApp.getAppFunc, "提早結束營業使用者介面鈕 (是)", GlobalApp.getAppName);
                this.Close();
            });

            MsgBoxViewModel.XF.CancelCallback(() => {
                LogIO.Write(GlobalApp.getAppFunc, "提早結束營業使用者介面鈕 (否)", GlobalApp.getAppName);
            });
            msgBox.Show();
        }
    }
}
