// Stand-in for the self-service kiosk's human-body sensor (a device not here): it counts the conditions a
// visitor has passed (card read, face checked); a check is met when as many conditions as it needs have
// been passed, and the counts start again for the next visitor.
using System.Collections.Generic;

namespace DRAROTRA
{
    /// <summary>
    /// 已通过的条件
    /// </summary>
    public enum ConditionEnum
    {
        CardNo,
        CheckFaceValidFinish
    }

    /// <summary>
    /// 各检查需要通过的条件数
    /// </summary>
    public enum SSHCheckNumEnum
    {
        TP = 2
    }

    public static class HumanBodyStatus
    {
        private static readonly HashSet<ConditionEnum> passed = new HashSet<ConditionEnum>();

        public static void IncreaseStatusValue(ConditionEnum condition)
        {
            lock (passed)
            {
                passed.Add(condition);
            }
        }

        /// <summary>
        /// 条件已满足时为 true; 之后重新计数
        /// </summary>
        public static bool CheckAndExecuteCommand(SSHCheckNumEnum check)
        {
            lock (passed)
            {
                bool met = passed.Count >= (int)check;
                passed.Clear();
                return met;
            }
        }
    }
}
