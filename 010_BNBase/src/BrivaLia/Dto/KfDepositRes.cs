using Newtonsoft.Json;
using BrivaLia.Model;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class KfDepositRes
    {
        public List<KfDepositHisModel> list { get; set; }
        public List<KfDepositPayListModel> sumData { get; set; }
    }
}
