using System;
using System.Windows;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using System.Collections.Generic;
using DRAROTRA.Dto.request;
using BN_Base.Comm;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.Views
{
    /// <summary>
    /// ManualOpenView.xaml 的交互逻辑
    /// </summary>
    public partial class ManualOpenView : Window
    {
        public ManualOpenView(int mode = 0)
        {
            InitializeComponent();
            manualOpenViewSnackeBar.MessageQueue = new SnackbarMessageQueue(TimeSpan.FromSeconds(5));
            App.OpenForm(this, "ManualOpenView");
            
        }

        private void KeyUp_Enter(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btnConfirm_Click(null, null);
            }
        }

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
        }

        public void OnCloseFunc()
        {
            this.Close();
        }

        private void ResetFocus(object sender, MouseButtonEventArgs e)
        {
            GetInputFocus();
        }

        public void GetInputFocus()
        {
            if(newCardNo.IsFocused==false)
                QuerySyFunc();
        }

        private void QuerySyFunc()
        {
            newCardNo.Focus();
        }

        /// <summary>
        /// 以录入的手牌开牌 (BatchHandCards)
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool ok = new BAA01Service().BatchHandCards(new BatchHardCardsReq { cardinfo = new List<CardInfo> { new CardInfo { id = newCardNo.Text } } });
                manualOpenViewSnackeBar.MessageQueue.Enqueue(ok ? "开牌成功" : "开牌失败");
            }
            catch (BnException ex)
            {
                manualOpenViewSnackeBar.MessageQueue.Enqueue(ex.Message);
            }
            newCardNo.SelectAll();
            QuerySyFunc();
        }
    }
}
