/*
 * Lets an enum member carry a string value, read back through reflection on its field.
 */
using System;

namespace BN_Utils
{
    /// <summary>
    /// 给枚举项附加一个字符串值 (如模块路由 "/baa00")
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ValueAttribute : Attribute
    {
        public string Value { get; }

        public ValueAttribute(string value)
        {
            this.Value = value;
        }
    }
}
