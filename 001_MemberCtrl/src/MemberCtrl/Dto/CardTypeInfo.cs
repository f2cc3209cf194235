using System.Collections.Generic;
using BN_Base.Dto;
using MemberCtrl.Models;

namespace MemberCtrl.Dto
{
    public class CardTypeInfo
    {
        private List<RcgGiveModel> _rcgGiveGrades;
        private MemberTypeInfoModel _typeinfo;

        private List<MemberItemsModel> _pkglist;
        public List<RcgGiveModel> rcgGiveGrades
        {
            get { return _rcgGiveGrades; }
            set { _rcgGiveGrades = value; }
        }

        public MemberTypeInfoModel typeinfo
        {
            get { return _typeinfo; }
            set { _typeinfo = value; }
        }

        public List<MemberItemsModel> pkglist
        {
            get { return _pkglist; }
            set { _pkglist = value; }
        }
    }
}
