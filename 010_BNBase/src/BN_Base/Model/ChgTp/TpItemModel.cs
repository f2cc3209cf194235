using System.Collections.Generic;

namespace BN_Base.Model.ChgTpItem
{
    /// <summary>
    /// 换票项目实体类
    /// </summary>
    public class TpItemModel
    {
        /// <summary>
        /// 项目ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 项目价格
        /// </summary>
        public double price { get; set; }

        /// <summary>
        /// 是否套票
        /// </summary>
        public int isPackTicket { get; set; }

        /// <summary>
        /// 显示套票价格
        /// </summary>
        public string TpPrice
        {
            // Rebuilt from price on every read, using default double formatting in the current
            // culture with no fixed decimals: price 12.5 shows "¥ 12.5" and price 12 shows "¥ 12".
            get { return "¥ "+price; }
        }

        /// <summary>
        /// 换票内包含项目集合
        /// </summary>
        public List<TpCont> contList { get; set; }

    }


    public class TpCont
    {

        /// <summary>
        /// 换票内包含的项目名称集合
        /// </summary>
        public string contNames { get; set; }
        /// <summary>
        /// 购买最大数量
        /// </summary>
        public int limit_num { get; set; }

    }

}
