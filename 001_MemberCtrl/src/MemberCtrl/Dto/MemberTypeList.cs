using System.Collections.Generic;
using MemberCtrl.Models;

namespace MemberCtrl.Dto
{
    public class MemberTypeList
    {
        private List<MemberTypeModel> _typelist;
        public List<MemberTypeModel> typelist
        {
            get { return _typelist; }
            set { _typelist = value; }
        }
    }
}
