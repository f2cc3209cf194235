using BN_Base.Comm;
using DRAROTRA.Dto.request;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Input;

namespace DRAROTRA.Views
{
    /// <summary>
    /// QueryCardBillView.xaml 的交互逻辑
    /// </summary>
    public partial class QueryCardBillView : Window
    {
        public QueryCardBillView(string cardNo)
        {
            InitializeComponent();
            queryCardBillSnackeBar.MessageQueue = new SnackbarMessageQueue(TimeSpan.FromSeconds(5));
            App.OpenForm(this, "QueryCardBillView");
            newCardNo.Text = cardNo;
            if(cardNo!="")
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

        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseFunc();
        }

        public void OnCloseFunc()
        {
            this.Close();
        }

        /// <summary>
        /// 查询录入卡号的账单 (GetCardConsumeInfo)
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = new BAA01Service().GetCardConsumeInfo(new GetHandCardInfoReq { cardno = newCardNo.Text });
            }
            catch (BnException ex)
            {
                queryCardBillSnackeBar.MessageQueue.Enqueue(ex.Message);
            }
        }
    }
}
