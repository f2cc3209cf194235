/*
 * Holds one order line item as plain properties plus two computed read-only ones: CardNo picks
 * which card number to show, and BackColor maps srcOldCardNo to a color string, so changing
 * srcOldCardNo can change both.
 */
using System;

namespace BEA01.Models.QueryBillOrder
{
    public partial class OrderItemModel 
    {
        public String cardId { get; set; }
        public String cardno { get; set; }
        public String itemName { get; set; }
        public String createTime { get; set; }
        public double price { get; set; }
        public double num { get; set; }
        public double amount { get; set; }
        public double discAmount { get; set; }
        public String discName { get; set; }
        public double payAmount { get; set; }

        public String orderId { get; set; }
        public String enteredBy { get; set; }
        public String roomCodes { get; set; }
        public String workStaffCodes { get; set; }
        public String staffNo { get; set; }
        public String srcOldCardNo { get; set; }
        public String CardNo
        {
            get
            {
                string row1 = this.srcOldCardNo;
                string row2 = this.cardno;
                // Keeps cardno unless it is null, empty, "T_0000000001" or the text "null", else
                // falls back to srcOldCardNo, which may itself be null; e.g. cardno "null" and
                // srcOldCardNo "A1" give "A1".
                return row2 != null && (!string.IsNullOrEmpty(row2) && (row2 != "T_0000000001" && row2 != "null")) ? row2 : row1;
            }
        }

        public String BackColor
        {
            get
            {
                // Null or empty gives "#fff"; "test001" or DEFAULT_CARD_NO gives "#fff0"; any
                // other value gives "#FFADBED6".
                if (this.srcOldCardNo == null || string.IsNullOrEmpty(this.srcOldCardNo))
                    return "#fff";
                if (this.srcOldCardNo == "test001" || this.srcOldCardNo == DefCardInfoClassModel.DEFAULT_CARD_NO)
                    return "#fff0";
                else
                    return "#FFADBED6";
            }
        }

    }
}
