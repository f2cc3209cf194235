/*
 * Window for quick entry against a hand card. It registers with App.OpenForm and binds a
 * QuickInsertViewModel created with the given card number. When that number is non-empty, it
 * validates and submits the number straight away. Enter or the confirm button submits the trimmed
 * input to the model's enter command. Load, DeviceTextBox and GetInputFocus expose the model's
 * loading, the input box and its focus to other code.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using DRAROTRA.ViewModels.QuickInsert;

namespace DRAROTRA.Views
{
    /// <summary>
    /// QuickInsertView.xaml 的交互逻辑
    /// </summary>
    public partial class QuickInsertView : Window
    {
        public QuickInsertView(string cardNo)
        {
            InitializeComponent();
            quickInsertSnackeBar.MessageQueue = new SnackbarMessageQueue(TimeSpan.FromSeconds(5));
            App.OpenForm(this, "QuickInsertView");
            // vm is assigned here, before any confirm can run, because Load and btnConfirm_Click
            // use it without a null check.
            this.DataContext = this.vm = new QuickInsertViewModel(this, cardNo);
            newCardNo.Text = cardNo;
            if (cardNo != "")
            {
                btnConfirm_Click(null, null);
            }
        }

        private void KeyUp_Enter(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btnConfirm_Click(null, null);
            }
        }

        private void ResetFocus(object sender, MouseButtonEventArgs e)
        {
            GetInputFocus();
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
        }

        public void OnCloseFunc()
        {
            this.Close();
        }

        public void GetInputFocus()
        {
            newCardNo.Focus();
        }

        private readonly QuickInsertViewModel vm;

        /// <summary>
        /// 刷手牌的输入框
        /// </summary>
        public TextBox DeviceTextBox => newCardNo;

        public BN_Utils.LogHelper logHelper => BN_Utils.LogHelper.Instance;

        /// <summary>
        /// 读取可录入的物品
        /// </summary>
        public void Load()
        {
            vm.Load();
        }

        /// <summary>
        /// 录入的卡号: 查手牌 (手牌号 18/19 位)
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            string card = newCardNo.Text.Trim();
            // Input shorter than 10 characters after trimming is rejected with a snackbar prompt.
            // For example, " 12345 " trims to 5 characters and is not sent.
            if (card.Length < 10)
            {
                quickInsertSnackeBar.MessageQueue.Enqueue("请刷手牌或输入手牌号");
                return;
            }
            // CardNo is set before the command runs, and the command itself receives null as its
            // parameter.
            vm.CardNo = card;
            vm.OnListenEnterCommand.Execute(null);
        }
    }
}
