using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BBA01.Models
{
    /// <summary>
    /// 系统编码对应值模型
    /// </summary>
    public class SysCodeModel
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string vals { get; set; }

        /// <summary>
        /// 登记界面的写法: 名称 (vals), 编码 (code)
        /// </summary>
        [JsonIgnore]
        public string CODENAME { get { return vals; } set { vals = value; } }
        /// <summary>
        /// CODEID and SetCode both alias code, so writing either one changes code and the other.
        /// Only code and vals are serialized.
        /// </summary>
        [JsonIgnore]
        public string CODEID { get { return code; } set { code = value; } }

        /// <summary>
        /// 开房入住的写法: 编码 (code)
        /// </summary>
        [JsonIgnore]
        public string SetCode { get { return code; } set { code = value; } }
    }
}
