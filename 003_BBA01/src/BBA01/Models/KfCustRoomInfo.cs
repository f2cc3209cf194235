/*
 * Carries a flat set of string, int, double and long values as public auto-properties, with no
 * validation, conversion or behavior of its own.
 */
namespace BBA01.Models
{
    /// <summary>
    /// Property names are the names any name-based serializer or mapper sees, so renaming one, or
    /// changing its casing, can change what gets filled or written; unset strings stay null and
    /// numbers stay 0.
    /// </summary>
    public class KfCustRoomInfo
    {
        public string id { get; set; }
        public string roomUid { get; set; }
        public string roomId { get; set; }
        public string roomName { get; set; }
        public string roomNo { get; set; }
        public string planName { get; set; }
        public string houseName { get; set; }
        public string floorName { get; set; }
        /// <summary>
        /// These times are plain strings, unlike the int time fields below, so no format is checked
        /// here and callers must agree on one.
        /// </summary>
        public string entryTime { get; set; }
        public string expectTime { get; set; }
        public string createCode { get; set; }
        public string createName { get; set; }
        public string achiName { get; set; }
        public string achiCode { get; set; }
        /// <summary>
        /// Amounts are double, so binary rounding applies; 0.1 + 0.2 does not equal 0.3 exactly.
        /// </summary>
        public double allDeposit { get; set; }
        public double odrAmt { get; set; }
        /// <summary>
        /// Nothing here keeps status and statusVal consistent with each other.
        /// </summary>
        public int status { get; set; }
        public string planId { get; set; }
        public string planTypeName { get; set; }
        public int openTime { get; set; }
        public int surplus { get; set; }
        public int overTime { get; set; }
        public int innum { get; set; }
        public int roomNum { get; set; }
        public double todayPrice { get; set; }
        public string statusVal { get; set; }
        public string srcType { get; set; }
        public string srcName { get; set; }
        public string dist { get; set; }
        public string cardTypeName { get; set; }
        public string mbrPhone { get; set; }
        public string mbrName { get; set; }
        public double mbrAmount { get; set; }
        public string mbrCardId { get; set; }
        public string cardTypeId { get; set; }
        public string cardNo { get; set; }
        public string inteName { get; set; }
        public string inteNo { get; set; }
        public string warrTypeName { get; set; }
        public string creditName { get; set; }
        public string feeChgId { get; set; }
        public string remark { get; set; }
        public string agreeId { get; set; }
        public string inteId { get; set; }
        public string warrType { get; set; }
        public string achiId { get; set; }
        public int isDisturb { get; set; }
        public int stayTime { get; set; }
        public int dayTimeSum { get; set; }
        public int remainTime { get; set; }
        public int planType { get; set; }
        public string lockNo { get; set; }
        /// <summary>
        /// DayStamp is the only long and the only PascalCase name.
        /// </summary>
        public long DayStamp { get; set; }
    }
}
