/*
 * Holds the member screen's menu functions and the selected view entry in plain backing fields,
 * and InitFunctions fills the functions when the object is built. Neither setter raises a change
 * notification, so the properties only carry values.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Collections.ObjectModel;

namespace MemberCtrl.ViewModels
{
    public partial class MemberViewModel : BaseViewModel
    {
        private ObservableCollection<FunctionViewModel> _sourceMemberFunctions;
        /// <summary>
        /// 菜单功能
        /// </summary>
        public ObservableCollection<FunctionViewModel> SourceMemberFunctions {
            get { return _sourceMemberFunctions;}
            set { _sourceMemberFunctions = value;}
        }

        private FunctionViewModel _selectedViewMode;
        /// <summary>
        /// 会员视区
        /// </summary>
        public FunctionViewModel SelectedViewMode {
            get { return _selectedViewMode;}
            set { _selectedViewMode = value;}
        }

        public MemberViewModel()
        {
            InitFunctions();
        }
    }
}
