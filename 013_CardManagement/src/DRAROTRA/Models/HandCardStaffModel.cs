namespace DRAROTRA.Models
{
    /// <summary>
    /// 手牌对应的员工
    /// </summary>
    public class HandCardStaffModel
    {
        /// <summary>
        /// 工号
        /// </summary>
        public string StaffNo { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string StaffName { get; set; }

        /// <summary>
        /// 在职状态（0:离职）
        /// </summary>
        public string Psg002 { get; set; }
    }
}
