/*
 * Holds the state behind a staff-appointment view: a lock flag, button text and colour, a function
 * code, an identifier, a staff list with one selected entry, and a button command. Each property
 * setter only stores its value and calls nothing else. The constructor's only work is wiring the
 * command to OnBtnClick.
 */
using System.Windows;
using BN_Base.Model.JsAppoint;
using BN_Base.Views;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using BN_Base.Commands;

namespace BN_Base.ViewModels.JsAppoint
{
    public partial class JsAppointStaffViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts locked (true) until something assigns otherwise.
        /// </summary>
        bool _IsLock = true;
        public bool IsLock
        {
            get { return _IsLock; }
            set { _IsLock = value; }
        }

        string _BtnText = "";
        public string BtnText
        {
            get { return _BtnText; }
            set { _BtnText = value; }
        }

        string _infoId;
        public string infoId
        {
            get { return _infoId; }
            set { _infoId = value; }
        }

        string _BtnColor;
        public string BtnColor
        {
            get { return _BtnColor; }
            set { _BtnColor = value; }
        }

        /// <summary>
        /// Defaults to "02" when nothing else is assigned.
        /// </summary>
        string _FuncCode = "02";
        public string FuncCode
        {
            get { return _FuncCode; }
            set { _FuncCode = value; }
        }

        /// <summary>
        /// Created up front so bindings find an empty list, not null. Adding or removing items
        /// raises CollectionChanged, but swapping the whole collection through this setter raises
        /// nothing.
        /// </summary>
        ObservableCollection<JsAppointStaffModel> _SourceStaffList = new ObservableCollection<JsAppointStaffModel>();
        public ObservableCollection<JsAppointStaffModel> SourceStaffList
        {
            get { return _SourceStaffList; }
            set { _SourceStaffList = value; }
        }
        /// <summary>
        /// Starts as a fresh empty model rather than null.
        /// </summary>
        JsAppointStaffModel _SelectedStaff = new JsAppointStaffModel();
        public JsAppointStaffModel SelectedStaff
        {
            get { return _SelectedStaff; }
            set { _SelectedStaff = value; }
        }

        DelegateCommand _OnBtnClickCommand;

        public DelegateCommand OnBtnClickCommand
        {
            get { return _OnBtnClickCommand; }
            set { _OnBtnClickCommand = value; }
        }

        public object viewModel { get; set; }

        public JsAppointStaffViewModel(object viewModel)
        {
            // The can-execute lambda returns true for any argument, so the command is always
            // enabled.
            OnBtnClickCommand = new DelegateCommand(OnBtnClick, (o) => true);            
        }


        private void OnBtnClick(object d)
        {
            
        }

        private void LoadSource()
        {
            
        }
        
    }
}
