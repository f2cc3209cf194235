/*
 * Describes one meal card row for display: the card number, type, meal time and item name, plus
 * the card id and its remaining and total meal counts, all held as strings.
 */
using PropertyChanged;

namespace T_BuffetCtrl.Models
{
    /// <summary>
    /// PropertyChanged.Fody weaves INotifyPropertyChanged into this class at build time, so the
    /// property setters raise PropertyChanged and bound views refresh without hand-written
    /// notification code.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class MealCardModel
    {
        private string _cardNo; 
        public string cardNo
        {
            get{ return _cardNo;}
            set { _cardNo = value; }
        }
        private string _cardType;  
        public string cardType
        {
            get{ return _cardType;}
            set { _cardType = value; }
        }
        private string _itemTime; 
        public string itemTime
        {
            get{ return _itemTime;}
            set { _itemTime = value; }
        }

        private string _itemName; 
        public string itemName
        {
            get{ return _itemName;}
            set { _itemName = value; }
        }
        /// <summary>
        /// 就餐卡编号 (员工卡号)
        /// </summary>
        public string MealCardId { get; set; }
        /// <summary>
        /// 剩余用餐次数
        /// </summary>
        public string MealLastNum { get; set; }
        /// <summary>
        /// 总用餐次数
        /// </summary>
        public string MealTotalNum { get; set; }
        public MealCardModel() { }
    }
}
