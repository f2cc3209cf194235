/*
 * Checks the limit quantity typed into num, then sends it with Id and ItemId to
 * IBNBaseService.SetValuation and closes the dialog with DialogResult true. Bad input and service
 * errors keep the dialog open and show a snackbar tip.
 */
using System;
using System.Windows;
using BN_Base.IServices;

namespace BN_Base.Views
{
    public partial class SellOutDetailView
    {
        /// <summary>
        /// 估清的商品
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// 估清记录 (修改时)
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 确定: 设置该商品的限售数量
        /// </summary>
        private void OnClickSubmitBtn(object sender, RoutedEventArgs e)
        {
            int limitNum;
            // Non-numeric or negative text such as "abc" or "-1" shows the tip, while "0" is
            // accepted as a limit.
            if (!int.TryParse(num.Text, out limitNum) || limitNum < 0)
            {
                BN_Utils.SnackbarTools.ShowTip("请输入限售数量", sellOperSnackeBar);
                return;
            }
            try
            {
                Ioc.Container.Instance.Resolve<IBNBaseService>().SetValuation(new { id = this.Id, itemId = this.ItemId, limitNum });
                // This line runs only if SetValuation returned without throwing, so any exception
                // leaves the dialog open with its message shown.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                BN_Utils.SnackbarTools.ShowTip(ex.Message, sellOperSnackeBar);
            }
        }
    }
}
