using System;
using System.Threading.Tasks;

namespace BN_Utils.Utils.StaffCard
{
    /// <summary>
    /// 员工卡读卡模式: 用设定的读卡器为执行体读卡 (同 HandCard.ActDllHandler)
    /// </summary>
    public static class StaffCardHandler
    {
        /// <summary>
        /// 设定的员工卡读卡器
        /// </summary>
        public static IStaffCardService Reader { get; set; }

        /// <summary>
        /// 为 execute 开启读卡; 未设定读卡器时返回 false
        /// </summary>
        public static bool SetReadMode(IStaffCardExecute execute)
        {
            IStaffCardService reader = Reader;
            if (reader == null)
            {
                return false;
            }
            Task.Run(() =>
            {
                try
                {
                    reader.Start();
                    reader.ReadCardUid(execute);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("员工卡读卡器开启失败", ex);
                }
            });
            return true;
        }

        public static void StopReadMode()
        {
            try
            {
                Reader?.Stop();
            }
            catch (Exception ex)
            {
                LogHelper.Error("员工卡读卡器关闭失败", ex);
            }
        }
    }
}
