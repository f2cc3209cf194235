/*
 * Carries printable deposit data: a deposit number, order number, payment name and amount.
 */
using BN_Base.Model;
using Newtonsoft.Json;

namespace BN_Base.Dto
{
    public class DepositPrint
    {
        /// <summary>
        /// Newtonsoft.Json reads and writes DepositNo under the key "no"; the other properties keep
        /// their own names.
        /// </summary>
        [JsonProperty("no")]
        public string DepositNo { get; set; }
        public string orderNo { get; set; }
        public string payName { get; set; }
        public double payAmount { get; set; }
    }
}
