/*
 * Holds display state for a per-type summary: a collection of TodaySumModel items, a type name and
 * a count. Each property raises PropertyChanged on set so bound views refresh.
 */
using BN_Base.Model.TodaySum;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DRAROTRA.ViewModels
{
    public class TodaySumViewModel : BN_Base.ViewModels.BaseViewModel
    {
        #region Field

        /// <summary>
        /// Until a setter runs, SourceTypeCount and TypeName are null and TypeCount is 0, so
        /// bindings must tolerate a null collection.
        /// </summary>
        private ObservableCollection<TodaySumModel> _sourceTypeCount;
        private string _typeName;
        private int _typeCount;

        #endregion Field

        #region Property

        /// <summary>
        /// The setter notifies only when the whole collection is replaced; adds and removes inside
        /// it are announced by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<TodaySumModel> SourceTypeCount
        {
            get { return _sourceTypeCount; }
            set { _sourceTypeCount = value; RaisePropertyChanged(nameof(SourceTypeCount)); }
        }

        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; RaisePropertyChanged(nameof(TypeName)); }
        }

        public int TypeCount
        {
            get { return _typeCount; }
            set { _typeCount = value; RaisePropertyChanged(nameof(TypeCount)); }
        }

        #endregion Property

        #region Constractor

        public TodaySumViewModel(List<TodaySumModel> model, string name)
        {

        }

        #endregion Constractor
    }
}
