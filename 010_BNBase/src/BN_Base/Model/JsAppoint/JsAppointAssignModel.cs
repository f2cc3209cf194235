namespace BN_Base.Model.JsAppoint
{
    /// <summary>
    /// 技师指定 
    /// </summary>
    public class JsAppointAssignModel
    {
        public int orderNum { get; set; }
    }

    /// <summary>
    /// 技师指定员工
    /// </summary>
    public partial class JsAppointStaffModel : BN_Base.ViewModels.BaseViewModel
    {
        /// <summary>
        /// 服务项目  1：服务能，2：接待流程
        /// </summary>
        public string workType { get; set; }
        /// <summary>
        /// 项目组id
        /// </summary>
        public string groupId { get; set; }
        /// <summary>
        /// 技师员工id
        /// </summary>
        public string staffId { get; set; }
        private string staffNo { get; set; }
        /// <summary>
        /// 员工编号
        /// </summary>
        public string StaffNo
        {
            get { return staffNo; }
            set {
                staffNo = value;
                NotifyPropertyChanged("StaffNo");
            }
        }
    }
} 
