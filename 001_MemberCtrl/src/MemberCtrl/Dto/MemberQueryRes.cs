/*
 * Holds the card info query reply. It carries a list of cards and a list of member records under
 * the cardList and memberInfo keys. Either list stays null if its key is absent.
 */
using System.Collections.Generic;
using MemberCtrl.Models;

namespace MemberCtrl.Dto
{
    public class MemberQueryRes
    {
        private List<MemberCardModel> _cardList;
        private List<MemberInfoModel> _memberInfo;
        public List<MemberCardModel> cardList
        {
            get { return _cardList; }
            set { _cardList = value; }
        }

        public List<MemberInfoModel> memberInfo
        {
            get { return _memberInfo; }
            set { _memberInfo = value; }
        }
    }
}
