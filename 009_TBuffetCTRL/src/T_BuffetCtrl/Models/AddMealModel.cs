/*
 * Carries the reply of AddCardMealTimes and the head counts to save. It extends BuffetPrint,
 * re-exposing five of its members through new properties that read and write the base members, and
 * it adds adult, child and time fields as strings. Change hands the whole instance to
 * MealInfo.Change.
 */
using BN_Base.Dto;
using T_BuffetCtrl.Services;

namespace T_BuffetCtrl.Models
{
    public class AddMealModel : BuffetPrint
    {
        private string _orderDate;
        /// <summary>
        /// Getter and setter go to base.orderDate, so a value set through AddMealModel or through a
        /// BuffetPrint reference reaches the same member; cardNo, itemName, price and childNum
        /// below work the same way.
        /// </summary>
        public new string orderDate
        {
            get{ return base.orderDate;}
            set { base.orderDate = value; }
        }
        /// <summary>
        /// 粮票NO
        /// </summary>        
        private string _cardNo;
        /// <summary>
        /// 粮票NO 
        /// </summary> 
        public new string cardNo
        {
            get{ return base.cardNo;}
            set { base.cardNo = value; }
        }
        /// <summary>
        /// 用餐时段名称
        /// </summary>        
        private string _itemName;
        /// <summary>
        /// 用餐时段名称 
        /// </summary> 
        public new string itemName
        {
            get{ return base.itemName;}
            set { base.itemName = value; }
        }
        /// <summary>
        /// 金额
        /// </summary>        
        private double _price = 0;
        /// <summary>
        /// 金额 
        /// </summary> 
        public new double price
        {
            get{ return base.price;}
            set { base.price = value; }
        }
        /// <summary>
        /// 人数
        /// </summary>        
        private int _childNum = 0;
        /// <summary>
        /// 人数 
        /// </summary> 
        public new int childNum
        {
            get{ return base.childNum;}
            set { base.childNum = value; }
        }
        /// <summary>
        /// 成人人数
        /// </summary>
        public string ADULTNUM { get; set; }
        /// <summary>
        /// 儿童人数
        /// </summary>
        public string CHILDNUM { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public string MEALTIME { get; set; }

        /// <summary>
        /// 保存为当前的用餐人数
        /// </summary>
        public int Change()
        {
            // The whole object is passed on, including the base members and the ADULTNUM and
            // CHILDNUM strings, and the returned int comes straight from MealInfo.Change.
            return MealInfo.Change(this);
        }
        public AddMealModel() { }
    }
}
