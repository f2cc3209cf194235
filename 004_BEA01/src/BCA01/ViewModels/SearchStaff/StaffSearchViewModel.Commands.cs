using BN_Base.Commands;

namespace BCA01.ViewModels.SearchStaff
{
    public partial class StaffSearchViewModel
    {
        /// <summary>
        /// 查询 (参数为关键字)
        /// </summary>
        public DelegateCommand OnSearchCommand => new DelegateCommand(o => this.initStaff(o as string));

        /// <summary>
        /// 选定勾选的员工
        /// </summary>
        public DelegateCommand OnSelectCommand => new DelegateCommand(o => this.selectStaffExec());
    }
}
