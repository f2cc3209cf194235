/*
 * Runs an action on each element of a sequence in enumeration order; an exception from the action
 * stops the loop.
 */
using System;
using System.Collections.Generic;

namespace MemberCtrl.Utils
{
    /// <summary>
    /// 集合的扩展
    /// </summary>
    public static class EnumerableExtensions
    {
        public static void Iterator<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
