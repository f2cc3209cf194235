using System;
using System.Collections.ObjectModel;
using System.Windows;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Model;
using BN_Base.Utils;
using TakeOutCtrl.Views;
using BN_Utils.Utils;

namespace TakeOutCtrl.ViewModels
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
            this.SourceSelArea = new ObservableCollection<WorkAreaModel>();

            try
            {

                if (EnumRuntimeData.SelectItemsEnumItem != null)
                {
                    EnumRuntimeData.SelectItemsEnumItem.ForEach(area =>
                    {
                        SourceSelArea.Add(new WorkAreaModel(area.FuncCode, area.FuncCodeName));
                    });
                }
            }catch(Exception er)
            {
                Log.Error(er.Message);
            }
        }

        
    }
}
