namespace BCA01.Models
{
    public class SumOrderItemModel
    {
        public string itemId
        {
            get; set;
        }

        public string name
        {
            get; set;
        }

        public double num
        {
            get; set;
        }

        public double price
        {
            get; set;
        }

        public string unit
        {
            get; set;
        }
        public double amount
        {
            get; set;
        }
        public string statusVal
        {
            get; set;
        }
    }
}
