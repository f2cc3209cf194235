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
    }
}
