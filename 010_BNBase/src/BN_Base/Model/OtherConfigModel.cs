/*
 * Holds one configuration setting as a plain string, with no parsing or defaults.
 */
using BN_Utils;
using Newtonsoft.Json;

namespace BN_Base.Model
{
    public class OtherConfigModel
    {
        /// <summary>
        /// 是否显示工牌号 -- 1是
        /// </summary>
        public string isShowStaffAccess { get; set; }
    }
}
