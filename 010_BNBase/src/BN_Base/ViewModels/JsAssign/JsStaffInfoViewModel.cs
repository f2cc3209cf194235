/*
 * Represents one chosen staff member shown in a JsAssignViewModel's StaffInfoList, holding the
 * staff id and staff number for binding. Its delete command moves the entry out of StaffInfoList
 * into the parent's DeleteStaffInfoList. This way the parent keeps a record of removed entries
 * instead of losing them. Only the parent is passed to the constructor, so StaffId and StaffNo are
 * filled in afterwards through their properties.
 */
namespace BN_Base.ViewModels.JsAssign
{
    using BN_Base.Commands;
    using BN_Base.Model.JsAssign;
    using BN_Base.Net;
    using System.Collections.Generic;

    /// <summary>
    /// 记录选中的工作人员的view model
    /// </summary>
    public partial class JsStaffInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// 数据库中自增的id
        /// </summary>
        private string _staffId;

        /// <summary>
        /// 驾校指定的工作人员工号
        /// </summary>
        private string _staffNo;

        /// <summary>
        /// 访问的 view model
        /// </summary>
        private JsAssignViewModel _viewModel;

        /// <summary>
        /// 删除该工作人员
        /// </summary>
        private DelegateCommand _onClickDeleteCommand;

        /// <summary>
        /// 工作人员的 id
        /// </summary>
        public string StaffId
        {
            get { return _staffId; }
            set
            {
                _staffId = value;
                OnPropertyChanged("StaffId");
            }
        }

        /// <summary>
        /// 工作人员的工号
        /// </summary>
        public string StaffNo
        {
            get { return _staffNo; }
            set
            {
                _staffNo = value;
                OnPropertyChanged("StaffNo");
            }
        }

        /// <summary>
        /// 访问的 view model
        /// </summary>
        public JsAssignViewModel viewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                OnPropertyChanged("viewModel");
            }
        }

        /// <summary>
        /// 删除该工作人员点击事件
        /// </summary>
        public DelegateCommand OnClickDeleteCommand
        {
            get { return _onClickDeleteCommand; }
            set
            {
                _onClickDeleteCommand = value;
                OnPropertyChanged("OnClickDeleteCommand");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public JsStaffInfoViewModel(JsAssignViewModel viewModel)
        {
            // StaffId and StaffNo stay null until the caller sets them.
            this.viewModel = viewModel;

            // The can-execute delegate always returns true, so the delete command is always
            // enabled.
            OnClickDeleteCommand = new DelegateCommand(OnClickDeleteFunc,
                delegate (object d)
                {
                    return true; 
                });
        }

        /// <summary>
        /// 删除工作人员
        /// </summary>
        private void OnClickDeleteFunc(object d)
        {
            // Recorded in DeleteStaffInfoList before removal, so the parent can still see the
            // removed entry after it leaves the visible StaffInfoList.
            viewModel.DeleteStaffInfoList.Add(this);
            viewModel.StaffInfoList.Remove(this);
        }
    }
}
