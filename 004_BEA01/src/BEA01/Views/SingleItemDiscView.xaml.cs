/*
 * Runs a modal window where one item discount is entered as one of three kinds: a discount amount,
 * a discount rate or a sale total, each picked by a radio button with its own text box. Keystroke
 * filters keep each box numeric and within its length, and the text-changed handler hides the
 * close button once any box holds a non-zero value. Confirming (button or Enter) validates the
 * checked kind, writes scaled values into the BE200101_Response in res, pushes the boxes into
 * their bindings and runs the view model's submit command. Cancelling (Escape or the close
 * buttons) sets the discount flag on res to "0", sends a BE200101 request and closes.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MaterialDesignThemes.Wpf;

using Utility.Tool.Controls;


namespace BEA01.Views {
    /// <summary>
    /// 單項折讓視窗
    /// </summary>
    public partial class SingleItemDiscView : Window {
        /// <summary>
        /// req is handed to the view model as its orderItemModel in the constructor.
        /// </summary>
        public object req {
            get;
            set;
        }
        public object model { get; set; }
        /// <summary>
        /// res starts as a fresh BE200101_Response, and the confirm and cancel paths cast it back
        /// to that type to write into it.
        /// </summary>
        public object res { get; set; }
        public SingleItemDiscView(object req, object model) {
            InitializeComponent();
            this.req = req;
            this.model = model;
            this.res = new BE200101_Response();
            // The view model gets the window itself, so its commands can reach this view.
            this.DataContext = new BEA01.ViewModels.SingleItemDisc.SingleItemDiscViewModel(this) { orderItemModel = req };

            // Clearing the content when the snackbar hides keeps an old message from showing again
            // the next time it appears.
            singleItemDiscSnackeBar.Hidden += (d, e) => {
                Snackbar snack = d as Snackbar;
                snack.Message.Content = string.Empty;
            };

            //以最小化再啟開啟時設為最上方 
            this.Activated += (d, e) => {
                // Setting Topmost true and then false raises the window above others once without
                // keeping it pinned on top.
                this.Topmost = true;
                this.Topmost = false;
            };
        }

        private void PackBtn_Click(object sender, RoutedEventArgs e) {
            OnCloseAsFalse();
        }


        private static string TextOrZero(string text) {
            return string.IsNullOrEmpty(text) ? "0" : text;
        }

        public void OnCloseAsTrue() {
            // Only the checked kind is applied, and only when its value is in range: amounts above
            // zero, the rate above 0 and at most 9.5.
            if (zkjeRadio.IsChecked == true && Convert.ToInt32(TextOrZero(zkjeText.Text)) > 0) {
                var NewRes = res as BE200101_Response;
                // The amount is scaled by 10000 and added to any amount already stored; for
                // example 50 with no prior value gives "500000", and another 50 gives "1000000".
                NewRes._CUSTOMER_DISCOUNT_AMTc = Convert.ToString(NewRes._CUSTOMER_DISCOUNT_AMTc == null ? Convert.ToInt32(zkjeText.Text) * 10000 : Convert.ToInt32(NewRes._CUSTOMER_DISCOUNT_AMTc) + (Convert.ToInt32(zkjeText.Text) * 10000));
            } else if (zklRadio.IsChecked == true && Convert.ToDouble(TextOrZero(zklText.Text)) > 0 && Convert.ToDouble(zklText.Text) <= 9.5) {
                var NewRes = res as BE200101_Response;
                // The rate is stored times ten as a string, so 8.5 becomes "85".
                NewRes._CUSTOMER_DISCOUNT_RATEc = Convert.ToString(Convert.ToDouble(zklText.Text) * 10);
            } else if (ssjeRadio.IsChecked == true && Convert.ToInt32(TextOrZero(ssjeText.Text)) > 0) {
                var NewRes = res as BE200101_Response;
                // Same 10000 scale as the discount amount, but this replaces the value instead of
                // adding to it.
                NewRes._CUSTOMER_SALEON_TOTAL_AMTc = Convert.ToInt32(ssjeText.Text) * 10000;
            } else {
                // When no kind passes, a message for the failing check of the checked kind is
                // shown, falling back to a generic one; nothing is written and the window stays
                // open.
                if (zkjeRadio.IsChecked == true && Convert.ToInt32(TextOrZero(zkjeText.Text)) <= 0) {
                    //請輸入折讓金額。
                    TP_Msg_Window.MessageSpecialize("請輸入折讓金額。", 2, 0.8, false).ShowDialog();
                } else if (zklRadio.IsChecked == true && Convert.ToDouble(TextOrZero(zklText.Text)) <= 0) {
                    //請輸入折扣比例。
                    TP_Msg_Window.MessageSpecialize("請輸入折扣比例。", 2, 0.8, false).ShowDialog();
                } else if (zklRadio.IsChecked == true && Convert.ToDouble(TextOrZero(zklText.Text)) > 9.5) {
                    //請輸入含試車 1.0以上至9.5以下。
                    TP_Msg_Window.MessageSpecialize("請輸入含試車\r\n1.0以上至9.5以下。", 2, 0.8, false).ShowDialog();
                } else if (ssjeRadio.IsChecked == true && Convert.ToInt32(TextOrZero(ssjeText.Text)) <= 0) {
                    //請輸入優惠金額。
                    TP_Msg_Window.MessageSpecialize("請輸入優惠金額。", 2, 0.8, false).ShowDialog();
                } else {
                    TP_Msg_Window.MessageSpecialize("未輸入資訊。", 2, 0.8, false).ShowDialog();
                }
                return;
            }

            // Each case below looks up its message in the shared resource dictionary by key, logs
            // it, shows it and returns before submitting.
            LogIO.Write(null, "OnCloseAsTrue");
            string msg;
            string data;
            string key;
            if (zkjeRadio.IsChecked == true && string.IsNullOrEmpty(zkjeText.Text)) {
                key = "此處為折讓金額 改為  當部分長有值狀態時顯示金額，不足4格  浮點數字";
                msg = ShareViewModel.getInstance().dicResource[key];
                LogIO.Write(key, msg);
                MessageBox.Show(msg);
                return;
            } else if ((zklRadio.IsChecked == true
                    && string.IsNullOrEmpty(zklText.Text))
                || (ssjeRadio.IsChecked == true
                    && string.IsNullOrEmpty(ssjeText.Text))
            ) {
                key = "此處為=折扣比例 改為  xxx 浮點數字  不足3格補0";
                msg = ShareViewModel.getInstance().dicResource[key];
                LogIO.Write(key, msg);
                MessageBox.Show(msg);
                return;
            } else if (zkjeRadio.IsChecked != true && zklRadio.IsChecked != true && ssjeRadio.IsChecked != true) {
                key = "未輸入";
                msg = ShareViewModel.getInstance().dicResource[key];
                data = "折讓資料";
                msg = string.Format(msg, data);
                LogIO.Write(key, msg);
                MessageBox.Show(msg);
                return;
            }

            //以輸入的折讓送出 (同確定)
            foreach (TextBox txt in new[] { zkjeText, zklText, ssjeText }) {
                // Pushing each box's text into its binding source makes the view model see the
                // current text before the submit command runs.
                txt.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }
            (DataContext as BEA01.ViewModels.SingleItemDisc.SingleItemDiscViewModel)?.OnClickSubmitCommand.Execute(null);
        }

        public void OnCloseAsFalse() {
            // The entry at index 0 of TLR_VISITOR_RETURN_NOTEc must exist; the request is sent to
            // the _POS_IDc that res carries.
            var NewRes = res as BE200101_Response;
            (NewRes.TLR_VISITOR_RETURN_NOTEc[0])._DISCOUNT_FLAGc = "0";
            BE200101 BE200101_Req = new BE200101(NewRes, true, false, 2);
            BE200101_Req.Send_BE200101_Request(NewRes._POS_IDc);
            Close();
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e) {
            OnCloseAsFalse();
        }

        private void Btn_close_Copy_Click(object sender, RoutedEventArgs e) {
            OnCloseAsTrue();
        }

        /// <summary>
        /// Escape cancels the same way as the close buttons.
        /// </summary>
        private void Window_KeyDown(object d, KeyEventArgs e) {
            switch (e.Key) {
                case Key.Escape:
                    OnCloseAsFalse();
                    break;
            }
        }

        //折讓金額
        private void LimitZKJEInput(object d, TextCompositionEventArgs e) {
            TextBox txt = d as TextBox;
            int pos = txt.CaretIndex;
            //非數字
            if (!new Regex("^\\d+(\\.\\d+)?$").IsMatch(e.Text)) {
                e.Handled = true;
                return;
            }

            //字首0
            if (pos == 0 && "0" == e.Text) {
                e.Handled = true;
                return;
            }

            //總長度
            if (txt.Text.Length + e.Text.Length > ZKJE_LEN) {
                e.Handled = true;
                return;
            }
        }

        //折扣率
        private void LimitZKLInput(object d, TextCompositionEventArgs e) {
            TextBox txt = d as TextBox;
            //小數點
            if (e.Text == "." && txt.Text.IndexOf('.') == -1) {
                return;
            }

            //非數字
            if (!new Regex("^\\d+(\\.\\d+)?$").IsMatch(e.Text)) {
                e.Handled = true;
                return;
            }

            //總長度
            if (txt.Text.Length + e.Text.Length > ZKL_LEN) {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Same filtering as the discount amount box, with the SSJE_LEN limit.
        /// </summary>
        private void LimitSSJEInput(object d, TextCompositionEventArgs e) {
            TextBox txt = d as TextBox;
            int pos = txt.CaretIndex;
            //非數字
            if (!new Regex("^\\d+(\\.\\d+)?$").IsMatch(e.Text)) {
                e.Handled = true;
                return;
            }

            //字首0
            if (pos == 0 && "0" == e.Text) {
                e.Handled = true;
                return;
            }

            //總長度
            if (txt.Text.Length + e.Text.Length > SSJE_LEN) {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Enter in a money box confirms just like the confirm button.
        /// </summary>
        private void ExchangeMoneyKeyDown(object d, KeyEventArgs e) {
            switch (e.Key) {
                case Key.Enter:
                    OnCloseAsTrue();
                    break;
            }
        }

        private void zkjeText_TextChanged(object sender, TextChangedEventArgs e) {
            // && binds tighter than ||, so each pair tests one box; "0", "" and "" leave the
            // button visible, while "5" in any box hides it.
            if (zkjeText.Text != "0" && zkjeText.Text != "" || (zklText.Text != "0" && zklText.Text != "") || (ssjeText.Text != "0" && ssjeText.Text != "")) {
                btn_close.Visibility = Visibility.Hidden;
            } else {
                btn_close.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Checking a radio enables its box and moves focus there for typing.
        /// </summary>
        private void zkjeRadio_Checked(object sender, RoutedEventArgs e) {
            zkjeText.IsEnabled = true;
            zkjeText.Focus();
        }

        private void zklRadio_Checked(object sender, RoutedEventArgs e) {
            zklText.IsEnabled = true;
            zklText.Focus();
        }

        private void ssjeRadio_Checked(object sender, RoutedEventArgs e) {
            ssjeText.IsEnabled = true;
            ssjeText.Focus();
        }

        private void Btn_close_UC_Click(object sender, RoutedEventArgs e) {
            // "0" goes into _EXT1c for whichever kind is accepted, before the shared confirm path
            // runs.
            string isDiscSingleItem = "0";

            //商業條件優惠-折讓金額
            if (zkjeRadio.IsChecked == true && Convert.ToInt32(zkjeText.Text) > 0) {
                var NewRes = res as BE200101_Response;
                NewRes._EXT1c = isDiscSingleItem;
                // The amount is not written here because OnCloseAsTrue adds it to the running
                // total; writing it here as well would count it twice.
                OnCloseAsTrue();
            //商業條件優惠-折扣比例
            } else if (zklRadio.IsChecked == true && Convert.ToDouble(zklText.Text) > 0 && Convert.ToDouble(zklText.Text) <= 9.5) {
                var NewRes = res as BE200101_Response;
                NewRes._EXT1c = isDiscSingleItem;
                // The rate and the sale total are set here and again inside OnCloseAsTrue with the
                // same value.
                NewRes._CUSTOMER_DISCOUNT_RATEc = Convert.ToString(Convert.ToDouble(zklText.Text) * 10);
                OnCloseAsTrue();
            //商業條件優惠-消費總額
            } else if (ssjeRadio.IsChecked == true && Convert.ToInt32(ssjeText.Text) > 0) {
                var NewRes = res as BE200101_Response;
                NewRes._EXT1c = isDiscSingleItem;
                NewRes._CUSTOMER_SALEON_TOTAL_AMTc = Convert.ToInt32(ssjeText.Text) * 10000;
                OnCloseAsTrue();
            //尚無折讓內容
            } else {
                string pTitle = "未輸入資訊";
                string pBody;

                if (zkjeRadio.IsChecked == true && Convert.ToInt32(zkjeText.Text) <= 0) {
                    //請輸入折讓金額。
                    pBody = "訊息編號BE000000請輸入折讓金額。";
                    // The prefix is removed, so only the text after it is shown.
                    pBody = pBody.Replace("訊息編號BE000000", "");
                } else if (zklRadio.IsChecked == true && Convert.ToDouble(zklText.Text) <= 0) {
                    //請輸入折扣比例。
                    pBody = "訊息編號BE000000請輸入折扣比例。";
                    pBody = pBody.Replace("訊息編號BE000000", "");
                } else if (zklRadio.IsChecked == true && Convert.ToDouble(zklText.Text) > 9.5) {
                    //請輸入含試車 1.0以上至9.5以下。
                    pBody = "訊息編號BE000000請輸入含試車\r\n1.0以上至9.5以下。";
                    pBody = pBody.Replace("訊息編號BE000000", "");
                } else if (ssjeRadio.IsChecked == true && Convert.ToInt32(ssjeText.Text) <= 0) {
                    //請輸入優惠金額。
                    pBody = "訊息編號BE000000請輸入優惠金額。";
                    pBody = pBody.Replace("訊息編號BE000000", "");
                } else {
                    pBody = "未輸入資訊";
                }

                TP_Msg_Window.MessageSpecialize(pBody, 2, 0.8, false).ShowDialog();

                // Unlike the failure path inside OnCloseAsTrue, which just returns, this path runs
                // the callback from ConfigManager after the message closes.
                var callback = ConfigManager.getInstance().getCallback();
                callback();
            }
        }
    }
}
