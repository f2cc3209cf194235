/*
 * Carries one buffet print line: order time, card number, item name, unit price and head count.
 */
namespace BN_Base.Dto
{
    public class BuffetPrint
    {
        //时间
        public string orderDate { get; set; }
        //牌
        public string cardNo { get; set; }
        //项目
        public string itemName { get; set; }
        //单价
        public double price { get; set; }
        //人数
        public int childNum { get; set; }
    }
}
