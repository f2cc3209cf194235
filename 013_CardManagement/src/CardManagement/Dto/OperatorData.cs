using System.Collections.Generic;

namespace DRAROTRA.Dto
{
    public class OperatorData
    {
        /// <summary>
        /// 标识
        /// </summary>
        public string flg { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public List<Err> errList { get; set; }
    }
    public class Err
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }
    }
}
