/*
 * Wraps the staff list returned by a search under JSON key stafflist, which is left null when
 * missing.
 */
using BN_Base.Model;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// 搜索员工返回
    /// </summary>
    public class StaffSearchRes
    {
        [JsonProperty("stafflist")]
        public List<StaffSearchModel> stafflist { get; set; }
    }
}
