using BN_Utils;
using Newtonsoft.Json;

namespace BN_Base.Model
{
    public partial class NotificationModel
    {
        /// <summary>
        /// 字段
        /// </summary>       
        public string code { get; set; }

        /// <summary>
        /// 状态值
        /// </summary>        
        public string statusVal { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>        
        public string name { get; set; }

        /// <summary>
        /// 类型
        /// </summary>        
        public int type { get; set; }

        /// <summary>
        /// 状态
        /// </summary>        
        public int status { get; set; }

        /// <summary>
        /// 备注
        /// </summary>        
        public string remark { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>       
        public string typeName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>       
        public string createtime { get; set; }
    }
}
