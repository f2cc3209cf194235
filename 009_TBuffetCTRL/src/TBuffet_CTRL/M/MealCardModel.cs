namespace T_BuffetCtrl.Models
{
    public class MealCardModel
    {
        private string _cardNo; 
        public string cardNo
        {
            get{ return null;}
            set {  }
        }
        private string _cardType;  
        public string cardType
        {
            get{ return null;}
            set {  }
        }
        private string _itemTime; 
        public string itemTime
        {
            get{ return null;}
            set {  }
        }

        private string _itemName; 
        public string itemName
        {
            get{ return null;}
            set {  }
        }
        public MealCardModel() { }
    }
}
