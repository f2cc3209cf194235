namespace BN_Base.Model
{
    /// <summary>
    /// 派工信息
    /// </summary>
    public class JsAssignModel
    {
        /// <summary>
        /// 字体颜色 (不带 #)
        /// </summary>
        public string ForeColor { get; set; }

        /// <summary>
        /// 背景颜色 (不带 #)
        /// </summary>
        public string BackColor { get; set; }

        /// <summary>
        /// 员工字号
        /// </summary>
        public int StaffFontSize { get; set; }

        /// <summary>
        /// 派工时长 (分钟)
        /// </summary>
        public int AllottedMins { get; set; }

        /// <summary>
        /// 剩余时长 (分钟)
        /// </summary>
        public int UnUsedMins { get; set; }
    }
}
