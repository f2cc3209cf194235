using System.Collections.Generic;

namespace BN_Base.Dto
{
    /// <summary>
    /// typeCount is set separately, and nothing keeps it equal to handList.Count.
    /// </summary>
    public class HandTypeInfoPrint
    {
        /// <summary>
        /// 类型名称
        /// </summary>
        public string typeName { get; set; }
        /// <summary>
        /// 类型总数
        /// </summary>
        public int typeCount { get; set; }
        /// <summary>
        /// 类型列表
        /// </summary>
        public List<HandInfoPrint> handList { get; set; }
    }

    /// <summary>
    /// One hand entry listed under its type.
    /// </summary>
    public class HandInfoPrint
    {
        /// <summary>
        /// 大包卡单号
        /// </summary>
        public string cardNo { get; set; }

        /// <summary>
        /// 入场时间
        /// </summary>
        public string inTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
    }
}
