namespace BN_Base.Model
{
    /// <summary>
    /// 员工搜索模型
    /// </summary>
    public class StaffSearchModel
    {
        /// <summary>
        /// 员工Id
        /// </summary>
        public string staffId { get; set; }

        /// <summary>
        /// 员工工号
        /// </summary>
        public string staffNo { get; set; }

        /// <summary>
        /// 员工名
        /// </summary>
        public string staffName { get; set; }
    }
}
