namespace T_BuffetCtrl.Models
{
    /// <summary>
     /// 当前的用餐时段信息
     /// </summary>
    public class MealInfoModel
    {
        private string _mealId;
        /// <summary>
        /// 用餐时段ID
        /// </summary> 
        public string mealId
        {
            get{ return null;}
            set {  }
        }

        private string _mealName;
        /// <summary>
        /// 用餐时段名称 
        /// </summary>
        public string mealName
        {
            get{ return null;}
            set {  }
        }
        private string _startTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime
        {
            get{ return null;}
            set {  }
        }
        private string _endTime;
        /// <summary>
        /// 结束时间
        /// </summary> 
        public string endTime
        {
            get{ return null;}
            set {  }
        }
        private long _remainingTime = 0;
        /// <summary>
        /// 距离倒计时还有多少时间 
        /// </summary>   
        public long remainingTime
        {
            get{ return 0;}
            set {  }
        }

        public MealInfoModel() { }
    }
}
