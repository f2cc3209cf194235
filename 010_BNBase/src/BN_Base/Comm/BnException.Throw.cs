using System;

namespace BN_Base.Comm
{
    public partial class BnException
    {
        private readonly string errMsg;

        public BnException(string msg)
        {
            this.errMsg = msg;
        }

        /// <summary>
        /// Returns the message given to the constructor unchanged, including null.
        /// </summary>
        public string getThrow()
        {
            return this.errMsg;
        }
    }
}
