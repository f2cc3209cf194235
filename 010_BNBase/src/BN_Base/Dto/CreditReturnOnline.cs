/*
 * Holds an outTradeNo and a name as plain strings, with no logic.
 */
using Newtonsoft.Json;

namespace BN_Base.Dto
{
    public class CreditReturnOnline
    {
        public string outTradeNo { get; set; }
        public string name { get; set; }
    }
}
