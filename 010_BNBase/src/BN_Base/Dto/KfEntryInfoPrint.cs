/*
 * Wraps KfRoomInfoPrint entries in a single list property named entryInfo.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class KfEntryInfoPrint
    {
        public List<KfRoomInfoPrint> entryInfo { get; set; }
    }
}
