/*
 * Pairs KfDepositHisModel rows with a sumData list of the same type that HandDepositRes uses.
 */
using Newtonsoft.Json;
using BN_Base.Model;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class KfDepositRes
    {
        public List<KfDepositHisModel> list { get; set; }
        public List<KfDepositPayListModel> sumData { get; set; }
    }
}
