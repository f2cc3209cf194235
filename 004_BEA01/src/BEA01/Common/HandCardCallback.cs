/*
 * Adapts a delegate to the card-reader callback interface: Execute forwards the reader's
 * parameters to the delegate and returns its answer.
 */
using System;
using System.Collections.Generic;
using BN_Utils.Utils.HandCard;

namespace BEA01.Common
{
    /// <summary>
    /// 读卡器读到卡后执行 (读/清/写卡一次)
    /// </summary>
    public class HandCardCallback : IHandCardExecute
    {
        /// <summary>
        /// Supplied once at construction and called on every Execute.
        /// </summary>
        private readonly Func<Dictionary<string, object>, bool> action;

        public HandCardCallback(Func<Dictionary<string, object>, bool> action)
        {
            this.action = action;
        }

        public bool Execute(Dictionary<string, object> parameters)
        {
            return this.action(parameters);
        }
    }
}
