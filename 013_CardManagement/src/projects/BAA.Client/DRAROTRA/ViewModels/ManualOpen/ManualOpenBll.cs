using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using BN_Base.Comm;
using DRAROTRA.Dto.request;
using DRAROTRA.IServices;

namespace DRAROTRA.ViewModels.ManualOpen
{
    /// <summary>
    /// 手环建组: 手环连同限领小孩数开牌 (BatchHandCards)
    /// </summary>
    public class ManualOpenBll
    {
        private readonly IBAA01Service service;

        public ManualOpenBll(IBAA01Service service)
        {
            this.service = service;
        }

        public Task<GroupResult> DoCreaterGroup(Window view, HandCardViewModel hand)
        {
            return Task.Run(() =>
            {
                var grp = new GroupResult { ShouldNum = hand.AdultCount + hand.ChildCount };
                try
                {
                    grp.IsSuccess = service.BatchHandCards(new BatchHardCardsReq { cardinfo = new List<CardInfo> { new CardInfo { id = hand.HandNo, childnum = hand.ChildCount.ToString(), remark = hand.HandDesc } } });
                    grp.Remark = grp.IsSuccess ? string.Empty : "建组失败";
                }
                catch (BnException ex)
                {
                    grp.Remark = ex.Message;
                }
                grp.RealyNum = grp.IsSuccess ? grp.ShouldNum : 0;
                return grp;
            });
        }

        public class GroupResult
        {
            public bool IsSuccess { get; set; }

            public string Remark { get; set; }

            public double RealyAmt { get; set; }

            public double ShouldAmt { get; set; }

            public int RealyNum { get; set; }

            public int ShouldNum { get; set; }
        }
    }
}
