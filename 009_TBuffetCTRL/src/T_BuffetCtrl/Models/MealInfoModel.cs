namespace T_BuffetCtrl.Models
{
    /// <summary>
     /// 当前的用餐时段信息
     /// </summary>
    public class MealInfoModel
    {
        /// <summary>
        /// Columns from MealInfo fill these properties by name, ignoring case. IsMealAmPm splits
        /// LUNCHTIME and DINNERTIME on '-' and parses both halves as times, for example
        /// "11:00-14:00". The four times must rise through the day for the period numbers to hold.
        /// </summary>
        private string _mealId;
        /// <summary>
        /// 用餐时段ID
        /// </summary> 
        public string mealId
        {
            get{ return _mealId;}
            set { _mealId = value; }
        }

        private string _mealName;
        /// <summary>
        /// 用餐时段名称 
        /// </summary>
        public string mealName
        {
            get{ return _mealName;}
            set { _mealName = value; }
        }
        private string _startTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime
        {
            get{ return _startTime;}
            set { _startTime = value; }
        }
        private string _endTime;
        /// <summary>
        /// 结束时间
        /// </summary> 
        public string endTime
        {
            get{ return _endTime;}
            set { _endTime = value; }
        }
        private long _remainingTime = 0;
        /// <summary>
        /// 距离倒计时还有多少时间 
        /// </summary>   
        public long remainingTime
        {
            get{ return _remainingTime;}
            set { _remainingTime = value; }
        }

        /// <summary>
        /// 每次用餐人数
        /// </summary>
        public string ADULTNUM { get; set; }
        /// <summary>
        /// 儿童人数
        /// </summary>
        public string CHILDNUM { get; set; }
        /// <summary>
        /// 午餐时段 (如 11:00-14:00)
        /// </summary>
        public string LUNCHTIME { get; set; }
        /// <summary>
        /// 晚餐时段 (如 17:00-21:00)
        /// </summary>
        public string DINNERTIME { get; set; }

        /// <summary>
        /// Query&lt;T&gt; needs this, because it creates each row with new T().
        /// </summary>
        public MealInfoModel() { }
    }
}
