/*
 * Backs an area-selection dialog by copying the shared Common.workAreaList into a bindable list
 * when constructed and exposing SelectItem for the chosen entry. The constructor also keeps the
 * dialog and the caller's view object so later code can reach both.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Model;
using BN_Base.Utils;
using BCA01.Views;
using BN_Base.Comm;
using Log = BN_Utils.LogHelper;

namespace BCA01.ViewModels
{
    public class AreaDialogViewModel: BaseViewModel
    {
        private ObservableCollection<WorkAreaModel> sourceSelArea;
        private AreaDialog view
        {
            get;set;
        }

        public ObservableCollection<WorkAreaModel> SourceSelArea
        {
            get { return this.sourceSelArea; }
            // Raising the notification lets bindings pick up a wholly replaced collection.
            set { this.sourceSelArea = value;RaisePropertyChanged("SourceSelArea"); }
        }

        public WorkAreaModel SelectItem
        {
            get; set;
        }

        public object UpView
        {
            get; set;
        }

        

        public AreaDialogViewModel(AreaDialog view,object upView)
        {
            this.view = view;

            UpView = upView;
            // The list is created before the copy so bindings always get a list, left empty when
            // the shared list is null.
            this.SourceSelArea = new ObservableCollection<WorkAreaModel>();

            try
            {

                if (Common.workAreaList != null)
                {
                    Common.workAreaList.ForEach(area =>
                    {
                        SourceSelArea.Add(area);
                    });
                }
            }catch(Exception er)
            {
                // Only the message is logged, and any areas already copied stay in the list.
                Log.Error(er.Message);
            }
        }

        
    }
}
