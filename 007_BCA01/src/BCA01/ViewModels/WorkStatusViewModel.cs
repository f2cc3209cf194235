/*
 * Holds one row of a selectable work-status list: a display name, a code and a checked flag. Each
 * setter raises a change notification for its property name, and the owning selection ViewModel is
 * kept from construction.
 */
using BN_Base.ViewModels;

namespace BCA01.ViewModels
{
    public class WorkStatusViewModel : BaseViewModel
    {
        #region ========P R O P E R T Y========■
        #region -----    工作狀態     -----□

        private string _WorkStatusName;
        /// <summary>
        /// 工作狀態
        /// </summary>
        public string WorkStatusName
        {
            get { return _WorkStatusName; }
            set { _WorkStatusName = value; NotifyPropertyChanged("WorkStatusName"); }
        }
        #endregion
        #region -----    職司代號     -----□
        private string _WorkStatusCode;
        /// <summary>
        /// 職司代號
        /// </summary>
        public string WorkStatusCode
        {
            get { return _WorkStatusCode; }
            set { _WorkStatusCode = value; NotifyPropertyChanged("WorkStatusCode"); }
        }
        #endregion
        #region -----    是否選取     -----□

        private bool _IsChecked;
        /// <summary>
        /// 是否選取
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                // Notification fires on every set, even when the new value equals the old one.
                _IsChecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }

        #endregion
        #region -----    ViewModel     -----
        private SelectServiceTypeViewModel viewModel { get; set; }
        #endregion
        #endregion

        #region ------------C O N S T R U C T O R-------------------
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="viewModel"></param>
        public WorkStatusViewModel(SelectServiceTypeViewModel viewModel)
        {
            // The owner reference is private, so only code inside this class can reach it.
            this.viewModel = viewModel;
        }
        #endregion
    }
}
