namespace BBA01.Models
{
    public class CanMergeRoomModel
    {
        public string groupRoom { get; set; }
        public string houseName { get; set; }
        public string roomNo { get; set; }
        public string statusStr { get; set; }
        public string floorName { get; set; }
        public string roomId { get; set; }
        public string roomName { get; set; }
        public string groupKey { get; set; }

        public int status { get; set; }
    }
}
