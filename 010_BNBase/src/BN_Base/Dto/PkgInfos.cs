/*
 * Holds a name and an integer count, mapped to JSON keys name and count.
 */
using Newtonsoft.Json;

namespace BN_Base.Dto
{
    /// <summary>
    /// 会员赠送项目
    /// </summary>
    public class PkgInfos
    {
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("count")]
        public int count { get; set; }
    }
}
