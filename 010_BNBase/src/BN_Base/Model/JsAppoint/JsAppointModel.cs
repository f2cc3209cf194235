/*
 * Holds one appointment record as plain settable properties, with two nested lists: order lines in
 * detList and rooms in rooms. Nothing here checks, derives or links any value, so keeping the
 * fields consistent with each other is left to the code that fills the object.
 */
using System.Collections.Generic;

namespace BN_Base.Model.JsAppoint
{
    public class JsAppointModel
    {
        public string id
        {
            get;
            set;
        }

        public string orderId
        {
            get;
            set;
        }

        public string orderNo
        {
            get;
            set;
        }

        public int orderType
        {
            get;
            set;
        }

        public string orderTypeName
        {
            get;
            set;
        }

        public long surplus
        {
            get;
            set;
        }

        public string custName
        {
            get;
            set;
        }

        public string phone
        {
            get;
            set;
        }

        public int sex
        {
            get;
            set;
        }

        public string pushId
        {
            get;
            set;
        }

        public string pushNo
        {
            get;
            set;
        }

        /// <summary>
        /// Both times (orderTime and createtime) are kept as strings, so no parsing or format check
        /// happens here.
        /// </summary>
        public string orderTime
        {
            get;
            set;
        }

        /// <summary>
        /// This isLock is an int, while JsRoomModel.isLock is a bool, so copying one to the other
        /// needs a conversion.
        /// </summary>
        public int isLock
        {
            get;
            set;
        }

        public int isSend
        {
            get;
            set;
        }

        public int num
        {
            get;
            set;
        }

        public int orderNum
        {
            get;
            set;
        }

        public string remark
        {
            get;
            set;
        }

        public int man
        {
            get;
            set;
        }

        public int women
        {
            get;
            set;
        }

        public int other
        {
            get;
            set;
        }

        public string createtime
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor never creates this list or rooms, so both stay null until assigned, and
        /// readers must check for null first.
        /// </summary>
        public List<JsOrderModel> detList
        {
            get;
            set;
        }

        public List<JsRoomModel> rooms
        {
            get;
            set;
        }

        /// <summary>
        /// Empty, so strings and lists start as null and numbers start at zero.
        /// </summary>
        public JsAppointModel()
        {
        }
    }
}
