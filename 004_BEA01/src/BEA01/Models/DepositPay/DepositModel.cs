namespace BEA01.Models.DepositPay
{
    public class DepositModel
    {
        public string id { set; get; }
        public string hardCardId { set; get; }
        public string hardCardNo { set; get; }
        public string roomId { set; get; }
        public string roomUid { get; set; }
        public string roomNo { set; get; }
        public string pmName { set; get; }
        public double payAmount { set; get; }
        public string remark { set; get; }
        public string payTime { set; get; }
    }
}
