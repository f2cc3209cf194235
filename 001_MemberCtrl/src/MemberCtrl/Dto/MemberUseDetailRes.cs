using MemberCtrl.Models;

namespace MemberCtrl.Dto
{
    public class MemberUseDetailRes
    {
        private string _payTypeStrs;
        private UseDetailList _orderDetailList;

        public string payTypeStrs
        {
            get { return _payTypeStrs; }
            set { _payTypeStrs = value; }
        }

        public UseDetailList orderDetailList
        {
            get { return _orderDetailList; }
            set { _orderDetailList = value; }
        }
    }
}
