/*
 * Holds one summary category for display: the constructor stores the category name in TypeName,
 * which raises a change notification, and copies every TodaySumModel from the given list into an
 * observable collection. A bound list then sees later additions and removals to that collection.
 */
using BN_Base.Model.TodaySum;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BN_Base.ViewModels.TodaySum
{
    public class SumDetailViewModel : BaseViewModel
    {
        private ObservableCollection<TodaySumModel> sourceTypeCount;
        private string typeName;
        private int typeCount;

        public ObservableCollection<TodaySumModel> SourceTypeCount
        {
            get { return this.sourceTypeCount; }
            set { this.sourceTypeCount = value; }
        }

        public string TypeName
        {
            get
            {
                return this.typeName;
            }
            set
            {
                this.typeName = value;
                OnPropertyChanged("TypeName");
            }
        }

        public int TypeCount
        {
            get { return this.typeCount; }
            set
            {
                // No change notification is raised, and the constructor never sets this, so it
                // stays 0 unless assigned later.
                this.typeCount = value;
            }
        }

        public SumDetailViewModel(List<TodaySumModel> model, string name)
        {
            TypeName = name;
            SourceTypeCount = new ObservableCollection<TodaySumModel>();

            // The passed list is copied item by item. Changing it afterwards does not affect
            // SourceTypeCount, and a null list would throw when enumerated.
            foreach (TodaySumModel item in model)
            {
                SourceTypeCount.Add(item);
            }
        }
    }
}
