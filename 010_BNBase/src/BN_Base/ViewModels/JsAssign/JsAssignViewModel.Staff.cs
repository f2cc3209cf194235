using System.Collections.ObjectModel;

namespace BN_Base.ViewModels.JsAssign
{
    public partial class JsAssignViewModel
    {
        /// <summary>
        ///     已选的管家
        /// </summary>
        public ObservableCollection<JsStaffInfoViewModel> StaffInfoList { get; } = new ObservableCollection<JsStaffInfoViewModel>();

        /// <summary>
        ///     移除的管家
        /// </summary>
        public ObservableCollection<JsStaffInfoViewModel> DeleteStaffInfoList { get; } = new ObservableCollection<JsStaffInfoViewModel>();
    }
}
