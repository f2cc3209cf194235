using BrivaLia.Model;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class HandDepositRes
    {
        public List<HandDepositHisModel> list { get; set; }
        public List<KfDepositPayListModel> sumData { get; set; }
    }
}
