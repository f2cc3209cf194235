namespace BCA01.Models
{
    public class RoomCardModel
    {
        public string cardno
        {
            get; set;
        }
    }
}
