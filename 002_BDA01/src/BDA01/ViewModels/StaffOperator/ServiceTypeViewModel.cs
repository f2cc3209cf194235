/*
 * Holds one selectable service type: a code, a display name, a checked flag and a reference to the
 * SelectServerTypeViewModel that created it. SelectServerTypeViewModel builds these in its
 * constructor, and reads IsChecked and ServiceTypeCode on submit to pick the type.
 */
namespace BDA01.ViewModels.StaffOperator
{
    using BN_Base.ViewModels;
    using BDA01.Views;

    /// <summary>
    /// サービス種類
    /// </summary>
    public class ServiceTypeViewModel : BaseViewModel
    {
        /// <summary>
        /// 種類名
        /// </summary>
        private string serviceTypeName = default(string);

        /// <summary>
        /// 種類名
        /// </summary>
        public string ServiceTypeName
        {
            get
            {
                return this.serviceTypeName;
            }

            set
            {
                this.serviceTypeName = value;
            }
        }

        /// <summary>
        /// 種類コード
        /// </summary>
        private string serviceTypeCode = default(string);

        /// <summary>
        /// 種類コード
        /// </summary>
        public string ServiceTypeCode
        {
            get
            {
                return this.serviceTypeCode;
            }

            set
            {
                this.serviceTypeCode = value;
            }
        }

        /// <summary>
        /// 選択フラグ
        /// </summary>
        private bool isChecked = default(bool);

        /// <summary>
        /// 選択フラグ
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            // The setter only stores the value and raises no change event itself. The submit
            // command reads whatever value was last written here.
            set
            {
                this.isChecked = value;
            }
        }

        /// <summary>
        /// データ
        /// </summary>
        private SelectServerTypeViewModel selectServerTypeViewModel = default(SelectServerTypeViewModel);

        /// <summary>
        /// データ
        /// </summary>
        public SelectServerTypeViewModel viewModel
        {
            get
            {
                return this.selectServerTypeViewModel;
            }
            set
            {
                this.selectServerTypeViewModel = value;
            }
        }

        /// <summary>
        /// The back reference is the only state set at construction. Code, name and IsChecked stay
        /// at their defaults until assigned, for example by the object initializers in
        /// SelectServerTypeViewModel.
        /// </summary>
        public ServiceTypeViewModel(SelectServerTypeViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
    }
}
