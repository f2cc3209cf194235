using System;

namespace BN_Utils
{
    /// <summary>
    /// 条件
    /// </summary>
    public static class IIFHelper
    {
        /// <summary>
        /// value 是否满足 predicate
        /// </summary>
        public static bool RC<T>(string value, Func<string, bool> predicate)
        {
            return predicate(value);
        }
    }
}
