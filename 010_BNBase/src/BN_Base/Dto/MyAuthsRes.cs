/*
 * Server reply holding the current operator's permission codes together with a code and a message.
 */
using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// 当前操作员的权限 (服务端应答: code, msg, data)
    /// </summary>
    public class MyAuthsRes
    {
        public string code { get; set; }

        public string msg { get; set; }

        public List<AuthItem> data { get; set; }

        public AuthItem[] GetDataArray()
        {
            // A missing data list yields an empty array rather than null, so callers can iterate
            // directly.
            return (this.data ?? new List<AuthItem>()).ToArray();
        }

        public class AuthItem
        {
            /// <summary>
            /// 权限代码
            /// </summary>
            public string AUTH_CODE { get; set; }
        }
    }
}
