/*
 * Closes the staff search window, setting DialogResult true only when isCloseAsTrue is set. It
 * also issues usage records whose ids rise by one on each request, shared across all service
 * instances.
 */
using BCA01.ViewModels.SearchStaff;
using BN_Utils;

namespace BEA01.Views
{
    public partial class StaffSearchView
    {
        /// <summary>
        /// 选定的员工
        /// </summary>
        public StaffViewModel selStaff { get; set; }

        /// <summary>
        /// 以确定关闭
        /// </summary>
        public bool isCloseAsTrue { get; set; }

        public void OnCloseWindow()
        {
            if (this.isCloseAsTrue)
            {
                this.DialogResult = true;
            }
            this.OnCloseFunc();
        }
    }

    /// <summary>
    /// 员工查询窗口的使用记录
    /// </summary>
    public class BE680502Service
    {
        private static int lastId;

        public AuthRecord getRecord()
        {
            // The static counter gives 1 to the first record in the process, then 2, and so on.
            return new AuthRecord(++lastId);
        }

        public void updateById(int id, System.Action<AuthRecord> callback)
        {
            LogHelper.Info("员工查询关闭 " + id);
            // Logs the id, then hands the callback a new record carrying that id. A null callback
            // is skipped.
            callback?.Invoke(new AuthRecord(id));
        }
    }

    public class AuthRecord
    {
        private readonly int id;

        public AuthRecord(int id)
        {
            this.id = id;
        }

        public int getId()
        {
            return this.id;
        }
    }
}
