/*
 * Manages moving balance from one source member card to several target cards, one row per target
 * in SourceTransfer. The constructor loads the source card by id, binds itself as the view's
 * DataContext and resets the totals. A card read calls MemberExecute, which loads the card and its
 * type by UID, then runs StartReading and CountingData in that order because CountingData adds
 * onto the totals that StartReading clears. Submitting checks every row, sends a
 * target-id-to-amount map to MemberShift and reloads the returned source card the same way.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.MemberCard;
using System;
using MemberCtrl.Dto;
using MemberCtrl.Enums;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Views;
using UtilCls = BN_Utils.Utils.MemberCard.MemberCardUtil;
using Utility.Tool.Controls.CustomizeWindow;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    public partial class MemberTransferViewModel : BaseViewModel, IMemberCardExecute
    {
        public MemberCardDetailModel CardDetailModel { get; set; }

        public CardTypeInfo MemberTypeModel { get; set; }

        public string CardNo => CardDetailModel?.Number;

        public string CardType => MemberTypeModel?.Name;

        /// <summary>
        /// Falls back to 0 when no card is loaded, so StartReading then sets LeftAmount to 0.
        /// </summary>
        public double Balance => CardDetailModel == null ? 0 : CardDetailModel.Balance;

        /// <summary>
        /// With Money 100, DonationPrice 20 and Balance 120 this reads "本金100元 + 赠送20元 = 120"; the
        /// total comes from the card's Balance, not from adding the two parts.
        /// </summary>
        public string BalanceDetail => CardDetailModel == null
            ? string.Empty
            : $"本金{CardDetailModel.Money}元 + 赠送{CardDetailModel.DonationPrice}元 = {Balance}";

        public double TransferGiveAmt { get; set; }

        public double TransferRealAmt { get; set; }

        public double LeftAmount { get; set; }

        public string LeftDetail { get; set; }

        public double TransferAmount { get; set; }

        public string TransferDetail { get; set; }

        public ObservableCollection<TransferDetailViewModel> SourceTransfer { get; set; }

        public IMemberService memberService { get; set; }
        
        public MemberTransferView view { get; set; }
        
        public DelegateCommand OnAddNewTransferCommand { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; set; }

        /// <summary>
        /// The card is loaded before StartReading so LeftAmount takes its balance; MemberTypeModel
        /// stays null here, so row details fill only after a card read or a submit.
        /// </summary>
        public MemberTransferViewModel(MemberTransferView view, string memberCardId)
        {
            this.view = view;
            memberService = new MemberService();
            SourceTransfer = new ObservableCollection<TransferDetailViewModel>();
            OnAddNewTransferCommand = new DelegateCommand(OnAddNewTransfer);
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);
            GetMemberCardDetail(memberCardId);
            view.DataContext = this;
            StartReading();
        }

        /// <summary>
        /// Clears the running totals and resets LeftAmount and LeftDetail to the whole balance;
        /// CountingData needs this first or its sums would carry over from the previous run.
        /// </summary>
        public void StartReading()
        {
            TransferAmount = 0;
            TransferGiveAmt = 0;
            TransferRealAmt = 0;
            LeftAmount = Balance;
            LeftDetail = BalanceDetail;
        }

        /// <summary>
        /// Each new row starts with an empty target card id, which submit rejects until a card is
        /// read into that row; the row gets this view model so it can reach back into it.
        /// </summary>
        public void OnAddNewTransfer(object obj)
        {
            SourceTransfer.Add(new TransferDetailViewModel(this)
            {
                shiftMemberCardID = "",
                shiftMemberCardNo = ""
            });
        }

        /// <summary>
        /// Stops at the first bad row, so one message is shown and nothing is sent until all rows
        /// pass.
        /// </summary>
        public async void OnClickSubmit(object obj)
        {
            if (CardDetailModel == null)
            {
                ShowErrMsg("请选择转出会员的卡号");
                return;
            }
            var transferAmt = new Dictionary<string,string>();
            foreach (var q in SourceTransfer)
            {
                if (!UtilCls.IsNumeric(q.Amount))
                {
                    ShowErrMsg("转账金额不是数字");
                    return;    
                }
                // Blocks blank ids and a second row with the same target id, which would also
                // break the dictionary key.
                if (string.IsNullOrEmpty(q.shiftMemberCardID) || transferAmt.ContainsKey(q.shiftMemberCardID))
                {
                    ShowErrMsg("请为每一行读取一张不同的转入会员卡");
                    return;
                }
                transferAmt.Add(q.shiftMemberCardID,q.Amount);
            }

            // With no rows the map is empty and is still sent; amounts go as the strings typed.
            var res = await memberService.MemberShift(CardDetailModel.Number, transferAmt);
            if (!res.IsSuccess)
            {
                ShowErrMsg(res.ErrorMsg);
                return;
            }
            // Swaps in the card returned by the service, then reloads its type and recomputes so
            // the rows show the new balance.
            CardDetailModel = res.Model.MemberInfo;
            MemberTypeModel = GetMemberTypeDetail(CardDetailModel.CardTypeId);
            ShowErrMsg("会员转账成功",true);
            StartReading();
            CountingData();
        }


        public void GetMemberCardDetail(string memberCardId)
        {
            if (string.IsNullOrWhiteSpace(memberCardId))
            {
                return;
            }

            var res = memberService.QueryMemberCardDetail(memberCardId);
            if (!res.IsSuccess)
            {
                ShowErrMsg(res.ErrorMsg);
                return;
            }
            CardDetailModel = res.Model.MemberInfo;
        }

        /// <summary>
        /// Never returns null: a blank id, a failed query or no exact Id match each give an empty
        /// CardTypeInfo; the query asks for page 1 of 10 filtered by TypeId, and the list is then
        /// matched on Id.
        /// </summary>
        public CardTypeInfo GetMemberTypeDetail(string typeId)
        {
            if (string.IsNullOrWhiteSpace(typeId))
            {
                return new CardTypeInfo();
            }

            var ret = memberService.QueryMemberType(new CardTypeReq
            {
                IsQueryCount = false,
                PageIdx = 1,
                PageSize = 10,
                State = -1,
                TypeId = typeId
            });

            if (!ret.IsSuccess)
            {
                return new CardTypeInfo();
            }

            var type = ret.Model.List.FirstOrDefault(item => item.Id == typeId);
            if (type != null)
            {
                return type;
            }

            return new CardTypeInfo();
        }

        /// <summary>
        /// Success uses an Ok-only box; errors use OkCancel.
        /// </summary>
        public void ShowErrMsg(string msg, bool isSuccess = false)
        {
            MsgBox.Show(msg, isSuccess
                ? ECustomizeMessageBoxType.Ok
                : ECustomizeMessageBoxType.OkCancel);
        }

        /// <summary>
        /// 处理会员卡
        /// </summary>
        /// <param name="cardUid"></param>
        public async void MemberExecute(string cardUid)
        {
            // Called with the UID read from a card; a blank UID is refused before any query.
            if (string.IsNullOrWhiteSpace(cardUid))
            {
                ShowErrMsg("请选择正确的会员卡", false);
                return;
            }
            var res = await memberService.QueryMemberCardDetailByUId(cardUid);
            if (!res.IsSuccess)
            {
                ShowErrMsg(res.ErrorMsg);
                // Clears the view's text box so a failed read leaves no stale input.
                view.ClearTextBox();
                return;
            }
            CardDetailModel = res.Model.MemberInfo;
            MemberTypeModel = GetMemberTypeDetail(CardDetailModel.CardTypeId);
            StartReading();
            CountingData();
        }

        /// <summary>
        /// Adds up every numeric row in order; non-numeric rows are skipped. With Balance 120 and
        /// rows of 30 and 50, the first row shows 90 left and the second 40, so each row's
        /// remainder is a running one.
        /// </summary>
        public void CountingData()
        {
            if (CardDetailModel == null)
            {
                return;
            }

            foreach (var transfer in SourceTransfer
                .Where(transfer => UtilCls.IsNumeric(transfer.Amount)))
            {
                TransferAmount +=Convert.ToDouble(transfer.Amount);
                if (MemberTypeModel != null)
                {
                    transfer.CardTypeDetail = MemberTypeModel.Name;
                    transfer.CardBal = $"储余金额:{Balance}";
                    // First throws if the card type has no attribute with the Dsc code.
                    transfer.Discount = MemberTypeModel.CardTypeAttrVMs.First(q => q.Id == MemberAttributeType.Dsc.Code).Value;

                    if (transfer.IsZero)
                    {
                        transfer.TransferMoney = $"转账本金:{transfer.Amount}";
                        transfer.TransferGive($"赠送本金:{transfer.Amount}");
                    }
                    else
                    {
                        transfer.TransferMoney = $"转账本金:{transfer.Amount}";
                        transfer.TransferGive($"赠送本金:{transfer.Amount}");
                    }

                    // Gives "0.00" when the row is flagged IsZero, otherwise the typed amount.
                    transfer.TransferGiveMoney = transfer.IsZero ? "0.00" : transfer.Amount;
                    if (UtilCls.IsNumeric(transfer.Amount))
                    {
                        LeftAmount = Balance - TransferAmount;
                        // The remainder is printed with two decimals after the source card number,
                        // for example 40.00.
                        transfer.RemainingAmount = $"{CardDetailModel.Number}剩余金额:{LeftAmount.ToString("F2")}元";
                        RealTransferAmount(transfer.Amount);
                    }
                }
            }
        }
    }
}
