/*
 * Builds a label for the calling method from the stack frame one level up: the declaring type's
 * full name, a dot, then the method name.
 */
using System.Diagnostics;

namespace BAA00_Shared
{
    public static class AboutMessage
    {
        /// <summary>
        /// 调用处 (类型.方法), 日志中标明出处
        /// </summary>
        public static string GetHashCodeString()
        {
            var method = new StackFrame(1).GetMethod();
            return method?.DeclaringType?.FullName + "." + method?.Name;
        }
    }
}
