using MemberCtrl.Models;

namespace MemberCtrl.Dto
{
    public class MemberCardDetailRes
    {
        private MemberCardDetailModel _cardinfo;
        public MemberCardDetailModel cardinfo
        {
            get { return _cardinfo; }
            set { _cardinfo = value; }
        }
    }
}
