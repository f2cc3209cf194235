/*
 * Holds the time, note and two flags for an appointment-time view. The constructor locks an edit
 * panel when the owner is a JsAppointStaffViewModel whose own viewModel is a
 * JsAppointEditViewModel1, by setting that panel's IsLock to true; any other owner is stored
 * without change.
 */
using BN_Base.Commands;
namespace BN_Base.ViewModels.JsAppoint
{
    public partial class AppointTimeViewModel:BaseViewModel
    {
        private string _appointTime;
        public string AppointTime
        {
            get { return _appointTime; }
            set
            {
                _appointTime = value;
            }
        }

        private string _appointNote;
        public string AppointNote
        {
            get { return _appointNote; }
            set
            {
                _appointNote = value;
            }
        }


        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
            }
        }

        private bool _isEnableSelect;
        public bool IsEnableSelect
        {
            get { return _isEnableSelect; }
            set
            {
                _isEnableSelect = value;
            }
        }

        public DelegateCommand OnSelectTimeCommand { get; set; }

        /// <summary>
        /// The owner passed to the constructor, through which the edit panel is reached.
        /// </summary>
        public object viewModel { get; set; }

        public AppointTimeViewModel(object viewModel)
        {
            this.viewModel = viewModel;
            // Both steps use "as", so a mismatch at either level yields null and nothing is
            // locked.
            JsAppointStaffViewModel vm = this.viewModel as JsAppointStaffViewModel;
            if (vm != null)
            {
                JsAppointEditViewModel1 panel = vm.viewModel as JsAppointEditViewModel1;
                if (panel != null)
                {
                    panel.IsLock = true;
                }
            }

        }

        public void OnSelectTime(object obj)
        {
        }
    }
}
