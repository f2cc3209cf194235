namespace MemberCtrl.Models
{
    /// <summary>
    /// 卡的会员 (按卡号)
    /// </summary>
    public class SimpleMemberModel
    {
        public string cardCode { get; set; }
    }
}
