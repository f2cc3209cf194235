/*
 * Describes a staff card reader that can be started, stopped, and asked to read.
 */
namespace BN_Utils.Utils.StaffCard
{
    /// <summary>
    /// 员工卡读卡器
    /// </summary>
    public interface IStaffCardService
    {
        void Start();

        void Stop();

        bool ReadCardUid(IStaffCardExecute dataExecute);
    }
}
