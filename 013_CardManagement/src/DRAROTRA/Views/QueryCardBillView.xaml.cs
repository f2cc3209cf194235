/*
 * Window that looks up the bill of an entered card through a QueryCardBillViewMode. The model is
 * created on the first confirm. A non-empty card number passed to the constructor is put in the
 * input and confirmed at once. Enter or the confirm button repeats the lookup with whatever the
 * input holds.
 */
using DRAROTRA.ViewModels.QueryCardBill;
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

        private QueryCardBillViewMode viewModel;

        /// <summary>
        /// 查询录入卡号的账单 (QueryCardBillViewMode)
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // The first confirm only builds the model from the input text and returns without
            // calling GetCardCons. For example, opening with "A1" creates the model; typing "B2"
            // and pressing Enter then sets CardNo and queries "B2".
            if (viewModel == null)
            {
                this.DataContext = viewModel = new QueryCardBillViewMode(this, newCardNo.Text);
                return;
            }
            viewModel.CardNo = newCardNo.Text;
            viewModel.GetCardCons(newCardNo.Text);
        }

        /// <summary>
        /// 新手环录入后回车: 换手环
        /// </summary>
        private void NewHandCard_KeyUp(object sender, KeyEventArgs e)
        {
            // Does nothing until the model exists, that is, before the first confirm.
            viewModel?.OnListenEnterCommand.Execute(e);
        }
    }
}
