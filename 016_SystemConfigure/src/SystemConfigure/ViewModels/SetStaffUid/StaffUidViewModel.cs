/*
 * Wraps one CardUidModel as read-only display strings for a staff card list, in the same way as
 * HandCardViewModel.
 */
using BAA00.Models;
using BN_Base.ViewModels;
using BN_Utils.Models;
using SystemConfigure.ViewModels.SetHandCard;
using System;

namespace SystemConfigure.ViewModels.SetStaffUid
{
    public class StaffUidViewModel : BaseViewModel
    {
        CardUidModel _cardUidModel = null;

        public CardUidModel cardUidModel
        {
            get
            {
                return _cardUidModel;
            }

            set
            {
                _cardUidModel = value;
            }
        }

        public string CardNo { get { return _cardUidModel?.CardNo; } }
        public string CardName { get { return _cardUidModel?.CardName; } }

        /// <summary>
        /// With no card set, TypeName and Status give an empty string while CardNo, CardName and
        /// Rfid give null; an enum value with no matching member gives null.
        /// </summary>
        public string TypeName { get { return _cardUidModel != null ? Enum.GetName(typeof(CardTypeENUM), _cardUidModel.CardType) : ""; } }

        public string Status { get { return _cardUidModel != null ? Enum.GetName(typeof(CardStatusENUM), _cardUidModel.CardStatus) : ""; } }


        public string Rfid { get { return _cardUidModel?._Id; } }
    }
}
