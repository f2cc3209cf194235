namespace T_BuffetCtrl.Models
{
    public class AddMealModel
    {
        private string _orderDate;
        public string orderDate
        {
            get{ return null;}
            set {  }
        }
        /// <summary>
        /// 粮票NO
        /// </summary>        
        private string _cardNo;
        /// <summary>
        /// 粮票NO 
        /// </summary> 
        public string cardNo
        {
            get{ return null;}
            set {  }
        }
        /// <summary>
        /// 用餐时段名称
        /// </summary>        
        private string _itemName;
        /// <summary>
        /// 用餐时段名称 
        /// </summary> 
        public string itemName
        {
            get{ return null;}
            set {  }
        }
        /// <summary>
        /// 金额
        /// </summary>        
        private double _price = 0;
        /// <summary>
        /// 金额 
        /// </summary> 
        public double price
        {
            get{ return 0;}
            set {  }
        }
        /// <summary>
        /// 人数
        /// </summary>        
        private int _childNum = 0;
        /// <summary>
        /// 人数 
        /// </summary> 
        public int childNum
        {
            get{ return 0;}
            set {  }
        }
        public AddMealModel() { }
    }
}
