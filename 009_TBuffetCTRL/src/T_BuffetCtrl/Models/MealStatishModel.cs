namespace T_BuffetCtrl.Models
{
    /// <summary>
     /// 用餐人数统计的数量统计模型
     /// </summary>
    public class MealStatisModel
    {
        /// <summary>
        /// 用餐类型
        /// </summary>        
        private string _sName;
        /// <summary>
        /// 用餐类型
        /// </summary> 
        public string sName
        {
            get{ return _sName;}
            set { _sName = value; }
        }
        /// <summary>
        /// 发票数量
        /// </summary>        
        private int _mealCount = 0; 
        /// <summary>
        /// 发票数量
        /// </summary>
        public int MealCount
        {
            get{ return _mealCount;}
            set { _mealCount = value; }
        }

        /// <summary>
        /// 就餐卡编号
        /// </summary>
        public string MealCardId { get; set; }
        /// <summary>
        /// 当天用餐人数合计
        /// </summary>
        public string SUM { get; set; }
        /// <summary>
        /// 用餐日期
        /// </summary>
        public string MealDate { get; set; }

        /// <summary>
        /// Query&lt;T&gt; needs this. SUM arrives as the SQL total converted to text; for example,
        /// meals of 2+1 and 1+0 on one day give "4".
        /// </summary>
        public MealStatisModel() { }
    }
}
