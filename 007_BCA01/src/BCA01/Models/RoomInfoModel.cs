namespace BCA01.Models
{
    public class RoomInfoModel
    {
        public string code
        {
            get; set;
        }
        public string id
        {
            get; set;
        }
        public string status
        {
            get; set;
        }
        public int openType
        {
            get; set;
        }
        public System.Collections.Generic.List<RoomCardModel> cardlist
        {
            get; set;
        }
    }
}
