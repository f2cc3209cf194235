namespace BEA01.Common
{
    /// <summary>
    /// 结账的全局设定
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// 小票状态
        /// </summary>
        public enum CashStatus
        {
            /// <summary>
            /// 正常 (存档并打印)
            /// </summary>
            Normal,

            /// <summary>
            /// 不存档不打印
            /// </summary>
            Cancel
        }
    }
}
