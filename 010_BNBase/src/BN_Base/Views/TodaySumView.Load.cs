/*
 * Fetches today's summary from IBNBaseService and turns its on-site, entered and exited lists into
 * three SumDetailViewModel rows in SourceSum, in that order.
 */
using System.Collections.Generic;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.Model.TodaySum;
using BN_Base.ViewModels.TodaySum;

namespace BN_Base.Views
{
    public partial class TodaySumView
    {
        /// <summary>
        /// 今日汇总: 在场 / 入场 / 离场 各类的人数
        /// </summary>
        public List<SumDetailViewModel> SourceSum { get; private set; } = new List<SumDetailViewModel>();

        private void LoadTodaySum()
        {
            try
            {
                // A null response or any null list is replaced by an empty one, so a successful
                // call always leaves exactly three rows.
                TodaySumRes sum = Ioc.Container.Instance.Resolve<IBNBaseService>().GetTodaySum() ?? new TodaySumRes();
                SourceSum = new List<SumDetailViewModel>
                {
                    new SumDetailViewModel(sum.onCount ?? new List<TodaySumModel>(), "在场"),
                    new SumDetailViewModel(sum.inCount ?? new List<TodaySumModel>(), "入场"),
                    new SumDetailViewModel(sum.exitCount ?? new List<TodaySumModel>(), "离场")
                };
            }
            catch (Comm.BnException ex)
            {
                // Only BnException is caught: SourceSum then keeps its previous rows, and any
                // other exception type propagates to the caller.
                BN_Utils.SnackbarTools.ShowTip(ex.Message, todaySumSnackeBar);
            }
        }
    }
}
