/*
 * Pairs a list of HandDepositHisModel rows with a sumData list of KfDepositPayListModel entries.
 */
using BN_Base.Model;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class HandDepositRes
    {
        public List<HandDepositHisModel> list { get; set; }
        public List<KfDepositPayListModel> sumData { get; set; }
    }
}
