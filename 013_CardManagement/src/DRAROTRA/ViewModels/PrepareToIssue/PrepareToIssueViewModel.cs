/*
 * Issues one hand card under a special card type. The constructor stores the request and reads the
 * scanned card number. It then issues at once unless confirmation is needed, in which case
 * IssueCommand runs Issue later. The result text, or the service's error message, goes to Message.
 */
using System.Collections.Generic;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using DRAROTRA.Dto.request;
using DRAROTRA.IServices;
using DRAROTRA.Models.WebModels;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.PrepareToIssue
{
    /// <summary>
    /// 特殊卡种发牌: 扫到的卡以所选卡种与人数开牌 (BatchHandCards)
    /// </summary>
    public class PrepareToIssueViewModel : BaseViewModel
    {
        public PrepareToIssueModel117_Request Request { get; }

        /// <summary>
        /// 卡号 (选择卡种时扫到的)
        /// </summary>
        public string CardNo { get; }

        private string message;

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }

        public IBAA01Service baa01Service { get; set; } = new BAA01Service();

        public DelegateCommand IssueCommand { get; }

        public PrepareToIssueViewModel(PrepareToIssueModel117_Request request)
        {
            this.Request = request;
            // Read once at construction; later scans do not change the card number that Issue
            // uses.
            this.CardNo = App.speScreen.current.PeopleText;
            this.IssueCommand = new DelegateCommand(o => Issue());
            FinalViewModel.EndProcess();
            // When NeedConfirm is false, the card is issued inside the constructor, before any
            // view binds to Message.
            if (!request.IssueInfo.NeedConfirm)
            {
                Issue();
            }
        }

        public void Issue()
        {
            // Example: 2 adults and 1 child give childnum "1" and remark "大人2".
            var info = new CardInfo
            {
                id = CardNo,
                type = Request.CardInfo.SpecialType.TypeCode,
                childnum = Request.IssueInfo.Counts.ChildCount.ToString(),
                remark = "大人" + Request.IssueInfo.Counts.AdultCount
            };
            try
            {
                // A false return shows the failure text. Only BnException is caught, so any other
                // exception reaches the caller.
                Message = baa01Service.BatchHandCards(new BatchHardCardsReq { cardinfo = new List<CardInfo> { info } }) ? "发牌成功" : "发牌失败";
            }
            catch (BnException ex)
            {
                Message = ex.Message;
            }
        }
    }
}
