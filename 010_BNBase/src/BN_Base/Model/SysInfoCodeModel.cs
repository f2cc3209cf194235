using BN_Utils;
using Newtonsoft.Json;

namespace BN_Base.Model
{
    /// <summary>
    /// Code and value are both plain strings; callers convert vals themselves.
    /// </summary>
    public class SysInfoCodeModel
    {

        /// <summary>
        /// 字段
        /// </summary>       
        public string code { get; set; }

        /// <summary>
        /// 值
        /// </summary>        
        public string vals { get; set; }
    }
}
