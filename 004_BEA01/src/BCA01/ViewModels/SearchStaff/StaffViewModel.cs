/*
 * Wraps one StaffSearchModel as a checkable row; IsChecked holds its selection.
 */
using BEA01.Models.BillOperatorModel;
using BN_Base.ViewModels;

namespace BCA01.ViewModels.SearchStaff
{
    public class StaffViewModel : BaseViewModel
    {
        private StaffSearchModel _staffModel;             //员工信息
        private bool _isChecked;                          //是否选中

        #region ----------------------属性-------------------------
        public StaffSearchModel staffModel { get => _staffModel; set { _staffModel = value; this.NotifyPropertyChanged("staffModel"); } }
        /// <summary>
        /// Reads through staffModel, which must be set first; its setter notifies only
        /// "staffModel".
        /// </summary>
        public string StaffNo { get =>staffModel.StaffNo; }
        public string StaffName { get => staffModel.StaffName; }
        public bool IsChecked { get=> _isChecked; set { _isChecked = value; this.NotifyPropertyChanged("IsChecked"); } }
        #endregion ----------------------属性-------------------------
    }
}
