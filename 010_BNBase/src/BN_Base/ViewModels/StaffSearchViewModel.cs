/*
 * Backs a staff-lookup dialog: the user types a staff number (directly or through a pop-up
 * keyboard) or picks one from the view's list, then submits. On submit, StaffType picks the
 * branch. Type 0 looks the number up through the resolved IBNBaseService and copies number, name
 * and id onto the view. Type 1 skips the lookup and exposes a single pre-checked entry through
 * SourceStaff. Either success path sets the dialog result to true and closes the view; a failed
 * lookup writes a message into the view's error text and leaves the dialog open.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Model;
using BN_Base.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BN_Base.ViewModels
{
    public class StaffSearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Row wrapper for one StaffSearchModel; StaffNo and StaffName read through staffModel, so
        /// reading them before staffModel is assigned throws a NullReferenceException.
        /// </summary>
        public class StaffViewModel : BaseViewModel
        {
            private StaffSearchModel _staffModel;
            public StaffSearchModel staffModel
            {
                get
                {
                    return _staffModel;
                }
                set
                {
                    _staffModel = value;
                }
            }
            private bool _isChecked = false;
            public string StaffNo { get => staffModel.staffNo; }
            public string StaffName { get => staffModel.staffName; }
            public bool IsChecked { get => _isChecked; set { _isChecked = value; } }

        }

        private ObservableCollection<StaffViewModel> _SourceStaff;
        public ObservableCollection<StaffViewModel> SourceStaff
        {
            get => _SourceStaff;
            set
            {
                _SourceStaff = value;
            }
        }

        private string _Title;
        public string Title { get => _Title; set => _Title = value; }

        private string _InputStaffNo;
        public string InputStaffNo { get => _InputStaffNo; set => _InputStaffNo = value; }

        private int _type;
        public int StaffType { get => _type; set => _type = value; }

        private IBNBaseService _bnService;
        private IBNBaseService bnService { get => _bnService; set => _bnService = value; }

        private StaffSearchView _view;
        public StaffSearchView View
        {
            get => _view;
            set
            {
                _view = value;
            }
        }

        private DelegateCommand _OnClickSubmitCommand;
        private DelegateCommand _OnPluChangedCommand;
        private DelegateCommand _OnShowKeyboardCommand;

        /// <summary>
        /// The view must already expose edt_plu_no, StaffInfoListView and ttxt_err_message, because
        /// the commands built here write to them or read from them directly; type is kept for the
        /// branch in OnClickSubmitFunc.
        /// </summary>
        public StaffSearchViewModel(StaffSearchView view, string title, string staffNo = null,int type = 0)
        {
            this.View = view;
            this.Title = title;
            this.StaffType = type;
            bnService = Ioc.Container.Instance.Resolve<IBNBaseService>();
            InputStaffNo = staffNo;
            _OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc);
            _OnPluChangedCommand = new DelegateCommand(d => PluNoChanged(d as string));

            _OnShowKeyboardCommand = new DelegateCommand(d => LetShowKeyboard(d as string));
        }

        public DelegateCommand OnClickSubmitCommand
        {
            get
            {
                return _OnClickSubmitCommand;
            }
            set
            {
                _OnClickSubmitCommand = value;
            }
        }

        public DelegateCommand OnPluChangedCommand
        {
            get
            {
                return _OnPluChangedCommand;
            }
            set
            {
                _OnPluChangedCommand = value;
            }
        }

        public DelegateCommand OnShowKeyboardCommand
        {
            get
            {
                return _OnShowKeyboardCommand;
            }
            set
            {
                _OnShowKeyboardCommand = value;
            }
        }

        private void PluNoChanged(string d)
        {
            return;
        }

        private void LetShowKeyboard(string d)
        {
            // The keyboard result goes into the same text box that OnClickSubmitFunc reads, so
            // typed and keyboard input take one path.
            KeyboardView _keyboardView = new KeyboardView((s) =>
            {
                View.edt_plu_no.Text = s;
            });
            _keyboardView.ShowDialog();
        }

        public void OnClickSubmitFunc(object obj)
        {
            string staffNo = View.edt_plu_no.Text;
            // The lambda captures the local staffNo variable itself, so a value reassigned from
            // the list selection before the call is the one it uses.
            Action getStaffInfoCallback = () =>
            {
                List<StaffViewModel> datasList = new List<StaffViewModel>();

                switch (this.StaffType)
                {
                    case 0:
                        StaffSearchModel _staffSearchModel = bnService.GetStaffInfoByStaffNoFromSWCTempStaff(staffNo);
                        // A missing record only shows the message; the dialog stays open so the
                        // user can try another number.
                        if (_staffSearchModel == null)
                        {
                            ShowErrMsg("没有工号为 " + staffNo + " 的员工");
                            break;
                        }
                        View.staffNo = _staffSearchModel.staffNo;
                        View.staffName = _staffSearchModel.staffName;
                        View.staffId = _staffSearchModel.staffId;
                        ChoosedResult();
                        break;
                    // No service call here: typing "1024" yields one checked entry with staffNo
                    // "1024" and the dialog title as its name.
                    case 1:
                        datasList.Add(new StaffViewModel { IsChecked = true, staffModel = new StaffSearchModel { staffNo = staffNo, staffName = Title } });
                        SourceStaff = new ObservableCollection<StaffViewModel>(datasList);
                        ChoosedResult();
                        break;
                    // Any other StaffType does nothing, so the dialog neither closes nor shows an
                    // error.
                    default:
                        return;
                }
            };
            // An empty box falls back to the selected list row; with no row selected, submit does
            // nothing.
            if (staffNo != "")
            {
                getStaffInfoCallback();
            }
            else
            {
                var cursor = View.StaffInfoListView.SelectedItem;
                if (cursor != null)
                {
                    staffNo = (cursor as StaffViewModel).StaffNo;
                    getStaffInfoCallback();
                }
            }

        }

        private void ShowErrMsg(string msg)
        {
            View.ttxt_err_message.Text = msg;
        }

        /// <summary>
        /// DialogResult is set to true before Close, so the code that opened the dialog can tell a
        /// chosen result from a plain close.
        /// </summary>
        private void ChoosedResult()
        {
            this.View.DialogResult = true;
            View.Close();
        }
    }
}
