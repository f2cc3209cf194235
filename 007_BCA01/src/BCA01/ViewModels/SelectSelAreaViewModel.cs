/*
 * Builds the list of work areas the user can pick from by wrapping each entry of the shared
 * Common.workAreaList in a WorkAreaInfoViewModel that holds a reference back to this view model.
 * It preselects the first area. It also keeps the view it was created with, so each row's command
 * can write the chosen area onto that view and close it.
 */
using BN_Base.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BCA01.Views;
using System.Windows;
using BN_Base.Model;
using BN_Base.Comm;

namespace BCA01.ViewModels
{
    public class SelectSelAreaViewModel : BaseViewModel
    {
        private ObservableCollection<WorkAreaInfoViewModel> _sourceAreaCollection = null;
        public ObservableCollection<WorkAreaInfoViewModel> SourceSelArea
        {
            get { return _sourceAreaCollection; }
            set { _sourceAreaCollection = value; }
        }


        private BN_Base.Model.WorkAreaModel _selectItem = null;
        public BN_Base.Model.WorkAreaModel SelectItem
        {
            get
            {
                return _selectItem;
            }
            set { _selectItem = value; }
        }

        private SelectSelAreaView _view = null;
        public SelectSelAreaView view
        {
            get { return _view; }
            set { _view = value; }
        }

        public SelectSelAreaViewModel(SelectSelAreaView view)
            : base()
        {         
            _view = view;
            List<WorkAreaInfoViewModel> logicalTypeVms = new List<WorkAreaInfoViewModel>();
            // Rows keep the order of Common.workAreaList, and each row receives this instance so
            // its command can update SelectItem and reach the view.
            Common.workAreaList.ForEach(a => logicalTypeVms.Add(new WorkAreaInfoViewModel(this, a)));
            SourceSelArea = new ObservableCollection<WorkAreaInfoViewModel>(logicalTypeVms);

            // With an empty work-area list no row exists, so SelectItem stays null.
            if (logicalTypeVms.Count > 0)
                SelectItem = logicalTypeVms[0].model;
        }
    }
}
