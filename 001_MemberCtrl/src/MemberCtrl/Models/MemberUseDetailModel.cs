/*
 * Holds one consumption line of a member card: room, time, service item, price, quantity, amounts
 * and the staff involved. It has no logic.
 */
namespace MemberCtrl.Models
{
    public class MemberUseDetailModel
    {
        public string cardno { get; set; }
        public string roomCode { get; set; }
        public string createtime { get; set; }
        public string serverItemName { get; set; }
        /// <summary>
        /// Nothing here derives receivableAmount from price times number; each amount is stored as
        /// given.
        /// </summary>
        public double price { get; set; }
        public double number { get; set; }
        public double receivableAmount { get; set; }  //项目费用
        public double receiptsAmount { get; set; }    //实收
        public double discAmount { get; set; }      //折扣
        public string staffCode { get; set; }   //服务员
        public string pusher { get; set; }  //推荐人       
    }
}
