/*
 * Provides two reply wrappers for service calls, one typed with an integer Code and one with a
 * boolean Success and dynamic Data, plus a dynamic object for building request parameters by
 * assigning member names at runtime.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace BBA01.Models
{
    /// <summary>
    /// 服务调用结果 (回调写法): Code &gt; 0 成功
    /// </summary>
    public class ServiceReply<T>
    {
        public int Code { get; set; }
        public string Msg { get; set; }
        public T Data { get; set; }
    }

    /// <summary>
    /// 服务调用结果: Success, Message, Data
    /// </summary>
    public class ResponseResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public dynamic Data { get; set; }
    }

    /// <summary>
    /// 按属性名赋值的请求参数 (序列化为其属性)
    /// </summary>
    public class DynamicModel : DynamicObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            // Assigning a name that is already stored overwrites its value.
            values[binder.Name] = value;
            return true;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Returns false for a name that was never set, which makes a dynamic read of it fail
            // at runtime instead of yielding null.
            return values.TryGetValue(binder.Name, out result);
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return values.Keys;
        }
    }
}
