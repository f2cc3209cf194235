using System;
using System.Windows;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using System.Collections.Generic;
using System.Linq;
using DRAROTRA.Dto.request;
using DRAROTRA.ViewModels.QuickInsert;
using BN_Base.Comm;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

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

        /// <summary>
        /// 读取可录入的商品 (GetItemList)
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                goodsList.ItemsSource = new BAA01Service().GetItemList()?.Select(m => new GoodsItemViewModel { goodsItemModel = m }).ToList();
            }
            catch (BnException ex)
            {
                quickInsertSnackeBar.MessageQueue.Enqueue(ex.Message);
            }
        }

        /// <summary>
        /// 把选好的商品录入手牌 (FastEnter)
        /// </summary>
        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            var items = (goodsList.ItemsSource as IEnumerable<GoodsItemViewModel>)?.Where(g => g.ItemCount > 0)
                .Select(g => new FastItem { id = g.goodsItemModel.Id, num = g.ItemCount }).ToList();
            try
            {
                new BAA01Service().FastEnter(new FaseEnterReq { id = newCardNo.Text, items = items ?? new List<FastItem>() });
                quickInsertSnackeBar.MessageQueue.Enqueue("录入成功");
            }
            catch (BnException ex)
            {
                quickInsertSnackeBar.MessageQueue.Enqueue(ex.Message);
            }
        }
    }
}
