/*
 * Line subtotal for a card bill: price times quantity, so a price of 12.5 with a quantity of 2
 * gives 25.
 */
using DRAROTRA.Models;

namespace DRAROTRA
{
    public static class CalcHelper
    {
        /// <summary>
        /// 消费的小计: 单价 × 数量
        /// </summary>
        public static double CalcItemTotalPrice(QueryCardBillModel model)
        {
            return model.price * model.num;
        }
    }
}
