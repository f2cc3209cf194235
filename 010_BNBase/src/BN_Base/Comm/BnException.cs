/*
 * Replaces the base exception message: every read of Message returns whatever getThrow builds.
 */
using System;

namespace BN_Base.Comm
{
    /// <summary>
    /// 自定义异常类
    /// </summary>
    public partial class BnException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return this.getThrow();
            }
        }
    }
}
