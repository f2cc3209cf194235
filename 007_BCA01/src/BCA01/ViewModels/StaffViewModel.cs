/*
 * Wraps a StaffSearchModel as a selectable staff row. StaffNo and StaffName read and write
 * straight through to the wrapped model's staffNo and staffName fields. The checked state is kept
 * here and notifies bindings when it changes. The parameterless constructor supplies a new empty
 * model, and a SelectServiceTypeView can be attached through the view property.
 */
using BN_Base.Model;

namespace BCA01.ViewModels
{
    public class StaffViewModel:BN_Base.ViewModels.BaseViewModel
    {
        private StaffSearchModel bcr_StaffModel;
        private bool IsCheckedEntity;

        /// <summary>
        /// 挑件信息
        /// </summary>
        public StaffSearchModel staffModel
            {
            get
            {
                return bcr_StaffModel;
            }

            set
            {
                // Replacing the wrapped model announces StaffName, because that property now reads
                // from the new model.
                bcr_StaffModel = value;
                OnPropertyChanged("StaffName");
            }
        }

        /// <summary>
        /// 员工代码
        /// </summary>
        public string StaffNo
        {
            // Both accessors go to the wrapped model, so they throw NullReferenceException if
            // staffModel has been set to null.
            get { return staffModel.staffNo; }
            set { staffModel.staffNo = value; }
        }

        /// <summary>
        /// 员工名称
        /// </summary>
        public string StaffName
        {
            get { return staffModel.staffName; }
            set { staffModel.staffName = value; }
        }

        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsChecked
        {
            set
            {
                IsCheckedEntity = value;
                OnPropertyChanged("IsChecked");
            }
            get { return IsCheckedEntity; }
        }        
        

        public StaffViewModel(StaffSearchModel staffModel)
        {
            this.staffModel = staffModel;
        }

        /// <summary>
        /// Chains to the main constructor with a new StaffSearchModel, so staffModel starts out
        /// non-null and StaffNo and StaffName can be read right away.
        /// </summary>
        public StaffViewModel() : this(new StaffSearchModel())
        {
        }

        /// <summary>
        /// 所在的服务类型画面
        /// </summary>
        public Views.SelectServiceTypeView view { get; set; }
    }
}
