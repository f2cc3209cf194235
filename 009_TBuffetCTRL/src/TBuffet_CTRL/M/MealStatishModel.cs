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
            get{ return null;}
            set {  }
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
            get{ return 0;}
            set {  }
        }

        public MealStatisModel() { }
    }
}
