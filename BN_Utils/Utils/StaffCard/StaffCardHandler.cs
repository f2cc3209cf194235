/*
 * Starts staff card reading with the configured reader for a given receiver. The reader runs on
 * the thread pool, and each card number it reads is handed back through the caller's
 * SynchronizationContext. StopReadMode stops the reader and logs any failure instead of throwing.
 */
using System;
using System.Threading;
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
            // The context is captured here, on the calling thread, because Task.Run's thread has
            // none of its own.
            var onUiThread = new Delivery(execute, SynchronizationContext.Current);
            // Starting and reading happen off the caller's thread, so a blocking reader doesn't
            // freeze the UI; failures are only logged.
            Task.Run(() =>
            {
                try
                {
                    reader.Start();
                    reader.ReadCardUid(onUiThread);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("员工卡读卡器开启失败", ex);
                }
            });
            // True means reading was started, not that a card was read.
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

        /// <summary>
        /// 读卡线程读到的卡交回开始读卡的线程 (界面线程)
        /// </summary>
        private class Delivery : IStaffCardExecute
        {
            private readonly IStaffCardExecute execute;
            private readonly SynchronizationContext context;

            public Delivery(IStaffCardExecute execute, SynchronizationContext context)
            {
                this.execute = execute;
                this.context = context;
            }

            public void StaffExecute(string rfid)
            {
                // Without a context, for example when started from a non-UI thread, the receiver
                // runs on the reader's thread.
                if (this.context == null)
                {
                    this.execute.StaffExecute(rfid);
                }
                else
                {
                    // Post queues the call without waiting, so the reader doesn't block on the UI.
                    this.context.Post(_ => this.execute.StaffExecute(rfid), null);
                }
            }
        }
    }
}
