using System;

namespace BN_Base.Utils
{
    /// <summary>
    /// 时间
    /// </summary>
    public static class TimeUtils
    {
        /// <summary>
        /// 当前时间 (yyyy-MM-dd HH:mm:ss)
        /// </summary>
        public static string getCurrentTimeStr()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
