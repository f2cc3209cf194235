/*
 * Wraps one SaleListModel row for the member sale list and builds that row's right-click menu from
 * its RecordType. It keeps a back-reference to the owning MemberSaleListViewModel. The constructor
 * stores both references before building the menu, because InitRightMenue reads model.RecordType.
 */
using BN_Base.ViewModels;
using MemberCtrl.Models;
using MemberCtrl.ViewModels;
using System.Collections.ObjectModel;

namespace MemberCtrl.ViewModels
{
    public partial class MemberSaleListDetail : BaseViewModel
    {
        #region private field

        private SaleListModel saleListModel;
        private ObservableCollection<RightMouseMenuViewModel> sourceRightMouseMenu;

        #endregion private field

        #region Set or Get field

        /// <summary>
        /// Setting this raises property change so cells bound to the row refresh.
        /// </summary>
        public SaleListModel model
        {
            get { return saleListModel; }
            set { saleListModel = value; this.OnPropertyChanged(); }
        }

        public ObservableCollection<RightMouseMenuViewModel> SourceRightMouseMenu
        {
            get { return sourceRightMouseMenu; }
            set { sourceRightMouseMenu = value; this.OnPropertyChanged(); }
        }

        #endregion Set or Get field

        #region CentralControl

        /// <summary>
        /// The owning list view model, which holds the query, refund, card and reprint actions.
        /// </summary>
        public MemberSaleListViewModel viewModel { get; set; }

        #endregion CentralControl

        #region C&D

        /// <summary>
        /// model must be non-null, since InitRightMenue reads model.RecordType straight away.
        /// </summary>
        public MemberSaleListDetail(MemberSaleListViewModel viewModel, SaleListModel model)
        {
            this.viewModel = viewModel;
            this.model = model;
            InitRightMenue();
        }

        #endregion C&D

        #region Methods

        /// <summary>
        /// 菜单
        /// </summary>
        public void InitRightMenue()
        {
            switch (this.model.RecordType)
            {
                case 0:
                    // Three entries with ids 0, 1 and 2, each built with this row as its first
                    // argument.
                    RightMouseMenuViewModel[] arr = { new RightMouseMenuViewModel(this, "退款", 0), new RightMouseMenuViewModel(this, "退卡", 1), new RightMouseMenuViewModel(this, "退会员", 2) };
                    SourceRightMouseMenu = new ObservableCollection<RightMouseMenuViewModel>(arr);
                    break;

                // RecordType 1 is set by the list view model on rows converted from refund
                // results.
                case 1:
                    RightMouseMenuViewModel[] arr2 = { new RightMouseMenuViewModel(this, "退款", 0), new RightMouseMenuViewModel(this, "退卡", 1), new RightMouseMenuViewModel(this, "退会员", 2) };
                    SourceRightMouseMenu = new ObservableCollection<RightMouseMenuViewModel>(arr2);
                    break;

                // Any other RecordType assigns nothing, so SourceRightMouseMenu stays null.
                default:
                    break;
            }
        }

        #endregion Methods
    }
}
