/*
 * Carries one staff member's data as plain auto-properties, with no logic, validation or derived
 * values, so each field is set and read on its own by whatever code fills it. The class is
 * declared partial, so its members may be spread across several declarations of the same type. On
 * a new instance every string and the dictionary start as null and every number starts at zero.
 */
using System.Collections.Generic;

namespace BDA01.Models
{
    public partial class JSStaffInfoModel
    {
        public string id
        {
            get;
            set;
        }

        public string staffNo
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string workType
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a separate string from workType; nothing in this class keeps the two
        /// consistent.
        /// </summary>
        public string workTypes
        {
            get;
            set;
        }

        public string roomNo
        {
            get;
            set;
        }

        public int rounds
        {
            get;
            set;
        }

        public string groupName
        {
            get;
            set;
        }

        public string groupId
        {
            get;
            set;
        }

        public int status
        {
            get;
            set;
        }

        /// <summary>
        /// 员工工作状态。 1：全职  2：超市代班仔  3：离职 4：客户培训员 5： 临时工
        /// </summary>
        public int workStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Not derived from workStatus: a new instance has workStatus 0, which is none of the
        /// listed codes, and workStatusVal null, so callers must set both.
        /// </summary>
        public string workStatusVal
        {
            get;
            set;
        }

        public string type
        {
            get;
            set;
        }

        public string typename
        {
            get;
            set;
        }

        public string typeId
        {
            get;
            set;
        }

        public string sex
        {
            get;
            set;
        }

        /// <summary>
        /// Set apart from sex; the class keeps no link between the two.
        /// </summary>
        public string sexVal
        {
            get;
            set;
        }

        public string punch_status
        {
            get;
            set;
        }

        public string itemId
        {
            get;
            set;
        }

        public string itemName
        {
            get;
            set;
        }

        public int surplus
        {
            get;
            set;
        }

        public int overStatus
        {
            get;
            set;
        }

        public int orderStatus
        {
            get;
            set;
        }

        public int iswork
        {
            get;
            set;
        }

        /// <summary>
        /// This is an int, unlike punch_status and realPunchStatus, which are strings; all three
        /// are stored independently.
        /// </summary>
        public int punchStatus
        {
            get;
            set;
        }

        public string orderId
        {
            get;
            set;
        }

        public string cardno
        {
            get;
            set;
        }
        
        public int itemNum
        {
            get;
            set;
        }

        public int purOverStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Held as a string, so assigning it does no date parsing or format check.
        /// </summary>
        public string createtime
        {
            get;
            set;
        }

        public int lockStatus
        {
            get;
            set;
        }

        public string lastRoomNo
        {
            get;
            set;
        }

        public string realPunchStatus
        {
            get;
            set;
        }

        public long departTime
        {
            get;
            set;
        }

        /// <summary>
        /// Null until assigned, and its values are typed object, so readers must cast each entry to
        /// its real type.
        /// </summary>
        public Dictionary<string, object> staffCountData
        {
            get;
            set;
        }
    }
}
