/*
 * Holds one selectable service type row: a name, a code that can be reached under two property
 * names, a checked flag, and the SelectServiceTypeViewModel passed in at construction. Of these
 * properties, only IsChecked raises a change notification when it is set.
 */
using BCA01.Models;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 业务类型
    /// </summary>
    public class ServiceTypeViewModel: BN_Base.ViewModels.BaseViewModel
    {
        private string str_ServiceTypeName;
        private string str_ServiceTypeCode;
        private bool bol_IsChecked;

        /// <summary>
        /// 业务类型名称
        /// </summary>
        public string ServiceTypeName
        {
            get { return str_ServiceTypeName; }
            set { str_ServiceTypeName = value; }
        }

        /// <summary>
        /// 业务类型编号
        /// </summary>
        public string ServiceTypeCode
        {
            get { return str_ServiceTypeCode; }
            set { str_ServiceTypeCode = value; }
        }

        /// <summary>
        /// 业务类型编号
        /// </summary>
        public string Code
        {
            // Code reads and writes through ServiceTypeCode, so both names share
            // str_ServiceTypeCode; setting Code to "A1" makes ServiceTypeCode return "A1" as well.
            get { return ServiceTypeCode; }
            set { ServiceTypeCode = value; }
        }
        
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            set {
                bol_IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
            get { return bol_IsChecked; }
        }

        private SelectServiceTypeViewModel viewModel { set; get; }

        /// <summary>
        /// Stores the given SelectServiceTypeViewModel exactly as it is passed, null included, in
        /// the private viewModel property.
        /// </summary>
        public ServiceTypeViewModel(SelectServiceTypeViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
    }
}
