namespace BN_Utils.Utils.MemberCard
{
    /// <summary>
    /// 会员卡读卡的执行体: 读到会员卡后收到卡号 (未读到时为 null)
    /// </summary>
    public interface IMemberCardExecute
    {
        void MemberExecute(string cardUid);
    }
}
