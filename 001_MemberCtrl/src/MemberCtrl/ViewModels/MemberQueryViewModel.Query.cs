/*
 * Looks up member cards by phone number or card number and fills the card list, the selected card
 * and its detail panel. It also edits the selected member's name and phone in two presses (enter
 * edit mode, then save), and reports or cancels a card loss. Each service call is wrapped so that
 * a BnException only shows its message. The lost-card action re-runs the lookup afterwards so the
 * list shows the new card status.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BN_Base.Comm;
using BN_Base.Langs;
using MemberCtrl.Dto;
using MemberCtrl.Models;

namespace MemberCtrl.ViewModels
{
    public partial class MemberQueryViewModel
    {
        /// <summary>
        /// 卡状态: 挂失
        /// </summary>
        public const int CARD_STATUS_LOST = 2;

        //编辑中
        private bool _isEditing;

        //提交输入: 按手机号或卡号查询会员卡
        private void SubmitInputContent(object obj)
        {
            // The lookup text is read from InputText on every call, so a call from the lost-card
            // action searches with whatever the input box holds at that moment.
            string text = InputText;
            if (string.IsNullOrWhiteSpace(text))
            {
                ShowErr("请输入手机号或卡号");
                return;
            }
            try
            {
                // IsPhoneNo picks the request shape: the same text is sent as phone or as cardNo,
                // never both.
                MemberQueryRes res = _memberService.GetMemberInfo(IsPhoneNo ? (object)new { phone = text } : new { cardNo = text });
                var cards = new ObservableCollection<MemberCardInfoViewModel>();
                // A null response or a null cardList gives an empty list, which then leads to the
                // "member not exist" message rather than an exception.
                foreach (MemberCardModel card in res?.cardList ?? new List<MemberCardModel>())
                {
                    // Pairs each card with the member whose memberId matches. If none matches, it
                    // falls back to the first member in the response, so a card can show another
                    // member's details when the ids differ.
                    MemberInfoModel info = res.memberInfo?.FirstOrDefault(m => m.memberId == card.memberId) ?? res.memberInfo?.FirstOrDefault();
                    cards.Add(new MemberCardInfoViewModel(card)
                    {
                        MemberName = card.memberName,
                        Phone = card.phone,
                        MemberInfo = info == null ? null : new MemberInfoViewModel(info)
                    });
                }
                SourceMemberInfo = cards;
                SelectItem = cards.FirstOrDefault();
                IsShowDetail = SelectItem == null ? "Collapsed" : "Visible";
                // An empty string is passed when a card was found, which replaces any earlier
                // error text.
                ShowErr(SelectItem == null ? StringResources.Instance.Main["msg_member_not_exist"] : string.Empty);
            }
            catch (BnException ex)
            {
                ShowErr(ex.Message);
            }
        }

        //会员编辑: 第一次进入编辑, 再次保存; "cancel" 取消
        private void EditOrCreateInfo(object obj)
        {
            MemberInfoViewModel info = SelectItem?.MemberInfo;
            if (info == null)
            {
                ShowErr("请先查询会员");
                return;
            }
            // Cancel resets the flag before leaving edit mode, so the next press starts editing
            // again instead of saving.
            if ("cancel".Equals(obj))
            {
                _isEditing = false;
                ExitEditMode();
                GoToSecondStep();
                return;
            }
            // The first press only switches to edit mode. The save below runs only when _isEditing
            // is already true.
            if (!_isEditing)
            {
                _isEditing = true;
                GoToFourthStep();
                BeginEdit();
                return;
            }
            // Copies the edited card fields back into the member model before sending it, so the
            // service receives the values shown on the card row.
            info.model.cardNo = SelectItem.CardNo;
            info.model.memberName = SelectItem.MemberName;
            info.model.phone = SelectItem.Phone;
            try
            {
                _memberService.EditMemberCardInfo(info.model);
                // The flag and the submit button are reset only after the service call succeeds.
                // On a BnException the view stays in edit mode, so the user can retry.
                _isEditing = false;
                view.BtnSubmit.IsEnabled = false;
                GoToSecondStep();
                ShowMsg("会员信息已保存");
            }
            catch (BnException ex)
            {
                ShowErr(ex.Message);
            }
        }

        //挂失, 已挂失的卡取消挂失
        private void OnClickLostOrCancel(object obj)
        {
            if (SelectItem?.model?.cardNo == null)
            {
                ShowErr("请先查询会员");
                return;
            }
            // The card's current status decides the action: a card with status 2 is un-lost, and
            // any other status is reported lost.
            bool isLost = SelectItem.model.cardStatus == CARD_STATUS_LOST;
            var req = new { cardId = SelectItem.model.cardId, cardNo = SelectItem.CardNo };
            try
            {
                if (isLost)
                {
                    _memberService.CancelLostCard(req);
                }
                else
                {
                    _memberService.LostCard(req);
                }
                // Re-queries after the change so SelectItem and its status reflect the server. The
                // success message is shown after that refresh.
                SubmitInputContent(obj);
                ShowMsg(isLost ? "已取消挂失" : "已挂失");
            }
            catch (BnException ex)
            {
                ShowErr(ex.Message);
            }
        }
    }
}
