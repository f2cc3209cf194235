using System;
using System.Threading.Tasks;

namespace BN_Utils.Utils.MemberCard
{
    /// <summary>
    /// 会员卡读卡模式: 用设定的读卡器为执行体读卡 (同 HandCard.ActDllHandler)
    /// </summary>
    public static class MemberCardHandler
    {
        /// <summary>
        /// 设定的会员卡读卡器
        /// </summary>
        public static IMemberCardService Reader { get; set; }

        /// <summary>
        /// 为 execute 开启读卡; 未设定读卡器时返回 false
        /// </summary>
        public static bool SetReadMode(IMemberCardExecute execute)
        {
            IMemberCardService reader = Reader;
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
                    LogHelper.Error("会员卡读卡器开启失败", ex);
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
                LogHelper.Error("会员卡读卡器关闭失败", ex);
            }
        }
    }
}
