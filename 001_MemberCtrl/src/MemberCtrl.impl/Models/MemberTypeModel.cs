namespace MemberCtrl.Models
{
    public class MemberTypeModel
    {
        public string typeId { get; set; }
        public string typeName { get; set; }
        public string cardType { get; set; }
    }
}
