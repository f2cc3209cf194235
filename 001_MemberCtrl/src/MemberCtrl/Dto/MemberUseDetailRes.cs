/*
 * Holds the reply to a card usage detail request, which is a payment type string and the detail
 * list. IsSuccess (true by default) and Message are local status fields that JSON never fills.
 */
using MemberCtrl.Models;
using Newtonsoft.Json;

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

        /// <summary>
        /// 查询是否成功
        /// </summary>
        [JsonIgnore]
        public bool IsSuccess { get; set; } = true;

        /// <summary>
        /// 失败原因
        /// </summary>
        [JsonIgnore]
        public string Message { get; set; }

        /// <summary>
        /// Never returns null. When orderDetailList is absent, each read gives a new empty
        /// UseDetailList that is not stored back.
        /// </summary>
        [JsonIgnore]
        public UseDetailList Data => orderDetailList ?? new UseDetailList();
    }
}
