namespace BN_Utils.Utils.StaffCard
{
    /// <summary>
    /// 员工卡读卡的执行体: 读到员工卡后收到卡号
    /// </summary>
    public interface IStaffCardExecute
    {
        void StaffExecute(string rfid);
    }
}
