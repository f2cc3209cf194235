/*
 * Holds one room-group record as plain settable properties with no logic of its own. Each field
 * stays null, 0 or 0.0 until a caller assigns it.
 */
namespace BBA01.Models
{
    /// <summary>
    ///     群体房模型
    /// </summary>
    public class KfGroupModel
    {
        public string id { get; set; }
        public string roomId { get; set; }
        public string roomUid { get; set; }
        public int openType { get; set; }
        public string roomNo { get; set; }
        public string roomName { get; set; }
        /// <summary>
        /// Nothing keeps statusVal and the integer status in step, so each must be set on its own.
        /// </summary>
        public string statusVal { get; set; }
        public string houseId { get; set; }

        /// <summary>
        /// Fees are doubles, so decimal amounts may not be stored exactly and callers must round.
        /// </summary>
        public double roomFee { get; set; }
        public double depositAmount { get; set; }
        public int status { get; set; }

        public string remark { get; set; }
        public string custName { get; set; }
        public int innum { get; set; }
        public int num { get; set; }

        public string cardNos { get; set; }
    }
}
