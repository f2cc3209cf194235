/*
 * Provides an extension method that passes a card number read by the reader on to the execute
 * object.
 */
namespace BN_Utils.Utils.StaffCard
{
    /// <summary>
    /// 读卡器的调用写法 => 执行体的方法
    /// </summary>
    public static class StaffCardExecuteExtensions
    {
        /// <summary>
        /// 读卡器交出读到的员工卡号
        /// </summary>
        public static void DeliverMessage(this IStaffCardExecute dataExecute, string rfid)
        {
            dataExecute.StaffExecute(rfid);
        }
    }
}
