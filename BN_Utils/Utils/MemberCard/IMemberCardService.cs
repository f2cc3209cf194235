/*
 * Contract for a member-card reader: start it, stop it, and read a card UID into an executor.
 */
namespace BN_Utils.Utils.MemberCard
{
    /// <summary>
    /// 会员卡读卡器
    /// </summary>
    public interface IMemberCardService
    {
        void Start();

        void Stop();

        bool ReadCardUid(IMemberCardExecute dataExecute);
    }
}
