using System;

namespace BBA01
{
    /// <summary>
    /// 显示格式
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// 服务时间显示为 "MM-dd HH:mm"; 无法解析时原样返回
        /// </summary>
        public static string SvrFormat(string time)
        {
            return DateTime.TryParse(time, out DateTime t) ? t.ToString("MM-dd HH:mm") : time;
        }
    }
}
