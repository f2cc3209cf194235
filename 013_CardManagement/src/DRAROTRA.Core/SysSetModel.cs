namespace DRAROTRA
{
    /// <summary>
    /// 系统设定项
    /// </summary>
    public class SysSetModel
    {
        /// <summary>
        /// 设定编码
        /// </summary>
        public string SetCode { get; set; }

        /// <summary>
        /// 设定模块
        /// </summary>
        public string SetModule { get; set; }

        /// <summary>
        /// 设定值
        /// </summary>
        public string SetValue { get; set; }
    }
}
