/*
 * Starts the hand-card reader on a pool thread and sends each card it reads back to the executor
 * on the SynchronizationContext captured at start, normally the UI thread. Reader and Execute are
 * static slots that callers set. SetReadMode(execute) stores the executor and then starts reading,
 * so Execute must be set before the parameterless SetReadMode is called, or cards are reported as
 * not handled. StopReadMode calls Stop on the current reader.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BN_Utils.Utils.HandCard
{
    /// <summary>
    /// 读卡模式: 用设定的读卡器为当前执行体读卡
    /// </summary>
    public static class ActDllHandler
    {
        /// <summary>
        /// 设定的手牌读卡器
        /// </summary>
        public static IHandCardService Reader { get; set; }

        /// <summary>
        /// 读到卡时交给的执行体
        /// </summary>
        public static IHandCardExecute Execute { get; set; }

        public static void SetReadMode()
        {
            IHandCardService reader = Reader;
            if (reader == null)
            {
                return;
            }
            // The context is captured on the calling thread. Called from a thread without one,
            // cards are handled on the reader's thread.
            IHandCardExecute execute = new Delivery(Execute, SynchronizationContext.Current);
            // Start and ReadAndWriteCard run away from the caller's thread, and their exceptions
            // are only logged.
            Task.Run(() =>
            {
                try
                {
                    reader.Start();
                    reader.ReadAndWriteCard(execute, false);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("手牌读卡器开启失败", ex);
                }
            });
        }

        /// <summary>
        /// 为 execute 开启读卡; 未设定读卡器时返回 false
        /// </summary>
        public static bool SetReadMode(IHandCardExecute execute)
        {
            Execute = execute;
            SetReadMode();
            // True only means a reader was set. The start runs in the background and may still
            // fail.
            return Reader != null;
        }

        public static void StopReadMode()
        {
            Reader?.Stop();
        }

        /// <summary>
        /// 读卡线程读到的卡交回开始读卡的线程 (界面线程)
        /// </summary>
        private class Delivery : IHandCardExecute
        {
            private readonly IHandCardExecute execute;
            private readonly SynchronizationContext context;

            public Delivery(IHandCardExecute execute, SynchronizationContext context)
            {
                this.execute = execute;
                this.context = context;
            }

            public bool Execute(Dictionary<string, object> parameters)
            {
                // With no executor set, a read card is reported as not handled.
                if (this.execute == null)
                {
                    return false;
                }
                if (this.context == null)
                {
                    return this.execute.Execute(parameters);
                }
                bool handled = false;
                // Send blocks the reader thread until the executor returns on the captured
                // context, so the reader gets the executor's bool result.
                this.context.Send(_ => handled = this.execute.Execute(parameters), null);
                return handled;
            }
        }
    }
}
