/*
 * Runs one piece of work on the thread pool and delivers its outcome on the synchronization
 * context that started it. When started from the WPF UI thread, completion handlers therefore run
 * on that thread. The work hands back its result by calling ReportProgress, which only stores
 * userState; the last stored value becomes the Result of the completion arguments. Handlers are
 * detached when a run starts, so each run needs fresh subscriptions. IsBusy stays true until the
 * completion callback runs.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace BEA01.Common
{
    /// <summary>
    /// 后台执行一次: DoWork 中 ReportProgress 报出的为结果, RunWorkerCompleted 在开始的线程收到它; 执行后登记的处理清空
    /// </summary>
    public class BackGroundWorker
    {
        public event DoWorkEventHandler DoWork;
        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        /// <summary>
        /// The worker thread writes this through ReportProgress and the completion step reads it.
        /// It is reset to null at every start.
        /// </summary>
        private object result;

        public bool IsBusy { get; private set; }

        /// <summary>
        /// percentProgress is not recorded; each call replaces the previous userState.
        /// </summary>
        public void ReportProgress(int percentProgress, object userState)
        {
            this.result = userState;
        }

        public void RunWorkerAsync()
        {
            this.IsBusy = true;
            this.result = null;
            DoWorkEventHandler doWork = this.DoWork;
            RunWorkerCompletedEventHandler completed = this.RunWorkerCompleted;
            // The events are cleared after being copied, so a later RunWorkerAsync without new
            // subscriptions runs nothing and reports to nobody.
            this.DoWork = null;
            this.RunWorkerCompleted = null;
            // Captured on the calling thread before Task.Run, since Current is usually null on a
            // pool thread.
            SynchronizationContext context = SynchronizationContext.Current;
            Task.Run(() =>
            {
                Exception error = null;
                try
                {
                    doWork?.Invoke(this, new DoWorkEventArgs(null));
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                // When DoWork threw, Error is set and reading Result on these args throws, so
                // handlers check Error first.
                var args = new RunWorkerCompletedEventArgs(this.result, error, false);
                SendOrPostCallback done = o =>
                {
                    this.IsBusy = false;
                    completed?.Invoke(this, args);
                };
                if (context != null)
                {
                    context.Post(done, null);
                }
                else
                {
                    // With no captured context, such as a start from a pool thread, completion
                    // runs on the worker thread.
                    done(null);
                }
            });
        }
    }
}
