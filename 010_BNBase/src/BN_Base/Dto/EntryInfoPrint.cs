/*
 * Carries four values for printing: a time as text, a card number, a serverName and a serverPrice.
 */
using Newtonsoft.Json;

namespace BN_Base.Dto
{
    public class EntryInfoPrint
    {

        public string timeStr { get; set; }
        public string cardno { get; set; }
        public string serverName { get; set; }
        public double serverPrice { get; set; }

    }
}
