using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrivaLia.Dto
{
    public class KfEntryInfoPrint
    {
        public List<KfRoomInfoPrint> entryInfo { get; set; }
    }
}
