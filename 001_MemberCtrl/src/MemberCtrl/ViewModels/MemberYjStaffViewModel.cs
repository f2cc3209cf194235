/*
 * Holds one staff entry for a performance-share list: the staff number or name, the share ratio as
 * text and as a number, card icon and colour, a visibility string, a function code and the parent
 * view model. Most properties write through the base class's Set helper so bound controls can
 * refresh. SelectYj and Staffcode are plain auto-properties with no change notification.
 */
using BN_Base.ViewModels;

namespace MemberCtrl.ViewModels
{
    public class MemberYjStaffViewModel : BaseViewModel
    {
        private string _staffNo;

        /// <summary>
        /// 【员工编号】、【员工名称】
        /// </summary>
        public string StaffNo
        {
            get => _staffNo;
            set => Set(ref _staffNo, value);
        }

        private string _strRatio;

        /// <summary>
        /// 【业绩分摊比例文本】
        /// </summary>
        public string StrRatio
        {
            get => _strRatio;
            set => Set(ref _strRatio, value);
        }

        /// <summary>
        /// Starts at 0 until assigned; nothing in this class keeps it in step with StrRatio.
        /// </summary>
        private double _amountRatio = 0;

        /// <summary>
        /// 【业绩分摊比例数值】
        /// </summary>
        public double AmountRatio
        {
            get => _amountRatio;
            set => Set(ref _amountRatio, value);
        }

        /// <summary>
        /// 卡按钮名称
        /// </summary>
        public string BtnContent
        {
            // Returns a fixed label with no backing field or change notification, so the bound
            // button text never changes.
            get { return "添加"; }
        }

        private string _icon;

        /// <summary>
        /// 卡图标
        /// </summary>
        public string Icon
        {
            get => _icon;
            set => Set(ref _icon, value);
        }

        private string _iconColor;

        /// <summary>
        /// 卡图标颜色
        /// </summary>
        public string IconColor
        {
            get => _iconColor;
            set => Set(ref _iconColor, value);
        }

        /// <summary>
        /// Stored as a string, so a binding receives whatever text the caller assigns.
        /// </summary>
        private string _isRatioVisibly;

        public string IsRatioVisibly
        {
            get => _isRatioVisibly;
            set => Set(ref _isRatioVisibly, value);
        }

        private string _funcCode;

        /// <summary>
        /// 权限
        /// </summary>
        public string FuncCode
        {
            get => _funcCode;
            set => Set(ref _funcCode, value);
        }

        /// <summary>
        /// Typed as object so any parent can be passed in; callers must cast it to use it.
        /// </summary>
        private object _viewModel;

        /// <summary>
        /// 父窗口viewmodel
        /// </summary>
        public object viewModel
        {
            get => _viewModel;
            set => Set(ref _viewModel, value);
        }

        /// <summary>
        /// 计入业绩
        /// </summary>
        public bool SelectYj { get; set; } = true;

        /// <summary>
        /// 员工工号
        /// </summary>
        public string Staffcode { get; set; }

        /// <summary>
        /// The class's only constructor, so every instance is built with the given parent object,
        /// even when that object is null.
        /// </summary>
        public MemberYjStaffViewModel(object viewModel)
        {
            this.viewModel = viewModel;
        }
    }
}
