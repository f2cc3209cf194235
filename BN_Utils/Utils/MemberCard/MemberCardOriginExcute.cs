/*
 * Caller-facing member-card API over MemberCardHandler. An executor is stored once, Excute starts
 * reading for it, Dispose and PreCardActionClose stop reading, and PostCardActionOpen starts it
 * again. ReadCardUid instead calls the reader directly with a private collector and falls back to
 * its argument when no UID is collected. Hardware counts as present whenever
 * MemberCardHandler.Reader is set.
 */
using System.Threading.Tasks;

namespace BN_Utils.Utils.MemberCard
{
    /// <summary>
    /// 会员卡读卡 (调用方的写法) => MemberCardHandler: 设定的读卡器为执行体读卡
    /// </summary>
    public static class MemberCardOriginExcute
    {
        /// <summary>
        /// Used by Excute and PostCardActionOpen. It stays null until SetMemberCardExecuteDelegate
        /// is called.
        /// </summary>
        private static IMemberCardExecute execute;

        /// <summary>
        /// 是否设定了会员卡读卡器
        /// </summary>
        public static bool IsHardWareEnable()
        {
            return MemberCardHandler.Reader != null;
        }

        /// <summary>
        /// 读卡器可用 (读卡时由 MemberCardHandler 打开)
        /// </summary>
        public static bool Connect()
        {
            // Opens no device. It only reports whether a reader is set.
            return IsHardWareEnable();
        }

        /// <summary>
        /// 读到卡时交给的执行体
        /// </summary>
        public static void SetMemberCardExecuteDelegate(IMemberCardExecute dataExecute)
        {
            execute = dataExecute;
        }

        /// <summary>
        /// 为执行体开始读卡 (读到的卡交回本线程)
        /// </summary>
        public static bool Excute()
        {
            // Without a stored executor, this returns false and starts nothing.
            return execute != null && MemberCardHandler.SetReadMode(execute);
        }

        /// <summary>
        /// 停止读卡
        /// </summary>
        public static void Dispose()
        {
            MemberCardHandler.StopReadMode();
        }

        /// <summary>
        /// 读一次卡: 读到的卡号, 未读到时为 cardUid
        /// </summary>
        public static string ReadCardUid(string cardUid)
        {
            var reading = new ReadOnce();
            IMemberCardService reader = MemberCardHandler.Reader;
            // A missing reader, a false result, or a null collected UID all give back the
            // argument. Example: ReadCardUid("0") returns "0" when no reader is set.
            if (reader == null || !reader.ReadCardUid(reading))
            {
                return cardUid;
            }
            return reading.CardUid ?? cardUid;
        }

        /// <summary>
        /// 操作前停止读卡; 返回 true 时放弃操作 (未设定读卡器)
        /// </summary>
        public static Task<bool> PreCardActionClose()
        {
            // True means no reader is set and the action should be skipped. Otherwise Stop runs on
            // a pool thread and the task gives false.
            if (!IsHardWareEnable())
            {
                return Task.FromResult(true);
            }
            return Task.Run(() =>
            {
                MemberCardHandler.StopReadMode();
                return false;
            });
        }

        /// <summary>
        /// 操作后为执行体重新开始读卡
        /// </summary>
        public static Task PostCardActionOpen()
        {
            // Excute runs synchronously here, so the returned task is already complete.
            return Task.FromResult(Excute());
        }

        private class ReadOnce : IMemberCardExecute
        {
            public string CardUid { get; private set; }

            public void MemberExecute(string cardUid)
            {
                this.CardUid = cardUid;
            }
        }
    }
}
