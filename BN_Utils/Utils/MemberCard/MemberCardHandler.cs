/*
 * Starts the set member-card reader on a pool thread and sends each card UID to the executor on
 * the SynchronizationContext captured when reading began. Delivery uses Post, so the reader thread
 * does not wait for the executor, unlike the hand-card Delivery's Send. StopReadMode stops the
 * current reader and logs a failure instead of throwing.
 */
using System;
using System.Threading;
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
            // The context is captured on the calling thread. Without one, the executor runs on the
            // reader's thread.
            var onUiThread = new Delivery(execute, SynchronizationContext.Current);
            Task.Run(() =>
            {
                try
                {
                    reader.Start();
                    reader.ReadCardUid(onUiThread);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("会员卡读卡器开启失败", ex);
                }
            });
            // True means a reader was set and its start was queued. A failure to start is only
            // logged.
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

        /// <summary>
        /// 读卡线程读到的卡交回开始读卡的线程 (界面线程)
        /// </summary>
        private class Delivery : IMemberCardExecute
        {
            private readonly IMemberCardExecute execute;
            private readonly SynchronizationContext context;

            public Delivery(IMemberCardExecute execute, SynchronizationContext context)
            {
                this.execute = execute;
                this.context = context;
            }

            public void MemberExecute(string cardUid)
            {
                if (this.context == null)
                {
                    this.execute.MemberExecute(cardUid);
                }
                else
                {
                    // The lambda keeps this cardUid, so each posted call handles the UID it was
                    // given, even if more reads follow before it runs.
                    this.context.Post(_ => this.execute.MemberExecute(cardUid), null);
                }
            }
        }
    }
}
