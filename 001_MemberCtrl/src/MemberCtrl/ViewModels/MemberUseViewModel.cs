/*
 * Searches member usage records by up to four criteria entered in a view, and lists the matches as
 * rows whose remark text is split into three notes. A submit command runs the search on a
 * background task through the member service and wraps each returned model in a UserViewModel.
 * When the task finishes, it replaces the whole row collection. The view model holds the view
 * itself, so it reads and sets the list selection directly. Errors clear the rows and set the
 * error and status texts inherited from the base view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MemberCtrl.Dto;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Views;
using w = System.Windows;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 会员使用列表ViewModel
    /// </summary>
    public class MemberUseViewModel : BaseViewModel
    {
        /// <summary>
        /// Replaced as a whole on each search and set to null by ShowErrMsg, so anything bound to
        /// it must cope with a null collection.
        /// </summary>
        private ObservableCollection<UserViewModel> _mrSourceUseList;

        public ObservableCollection<UserViewModel> SourceUserList
        {
            get { return _mrSourceUseList; }
            set { _mrSourceUseList = value; }
        }

        private String _mrRecordNo;

        public String RecordNo
        {
            get { return _mrRecordNo; }
            set { _mrRecordNo = value; }
        }

        private String _mrMemberNo;

        public String MemberNo
        {
            get { return _mrMemberNo; }
            set { _mrMemberNo = value; }
        }

        private String _mrMemberName;

        public String MemberName
        {
            get { return _mrMemberName; }
            set { _mrMemberName = value; }
        }

        private String _mrMemberPhone;

        public String MemberPhone
        {
            get { return _mrMemberPhone; }
            set { _mrMemberPhone = value; }
        }

        private String _mrStartTime;

        public String StartTime
        {
            get { return _mrStartTime; }
            set { _mrStartTime = value; }
        }

        private String _mrEndTime;

        public String EndTime
        {
            get { return _mrEndTime; }
            set { _mrEndTime = value; }
        }

        private DelegateCommand _onClickSubmitCommand;

        public DelegateCommand OnClickSubmitCommand
        {
            get { return _onClickSubmitCommand; }
            set { _onClickSubmitCommand = value; }
        }

        private MemberUseView _view;

        public MemberUseView view
        {
            get { return _view; }
            set { _view = value; }
        }

        private IMemberService _iMemberService;

        IMemberService memberService
        {
            get { return _iMemberService; }
            set { _iMemberService = value; }
        }

        /// <summary>
        /// Reads and writes the selection of the view's lvUsers list directly, so the view passed
        /// to the constructor must be non-null.
        /// </summary>
        public UserViewModel SelectItem
        {
            get { return _view.lvUsers.SelectedItem as UserViewModel; }
            set { _view.lvUsers.SelectedItem = value; }
        }

        public MemberUseViewModel(MemberUseView view)
        {
            _view = view;
            memberService = new MemberService();
            // The can-execute predicate always returns true, so the command stays enabled and all
            // input checks happen inside OnClickSubmit.
            _onClickSubmitCommand = new DelegateCommand(OnClickSubmit, o => true);
        }

        async void OnClickSubmit(object d)
        {
            _view.Dispatcher.Invoke(() => { _view.Cursor = System.Windows.Input.Cursors.Wait; });
            
            ErrMessage = String.Empty;

            // Rejects the search only when all four criteria are null or empty; StartTime and
            // EndTime are neither checked nor sent to the service.
            if ((String.IsNullOrEmpty(MemberNo)) && (String.IsNullOrEmpty(RecordNo)) && (String.IsNullOrEmpty(MemberName)) && (String.IsNullOrEmpty(MemberPhone)))
            {
                ShowErrMsg("至少需输入一种查询条件");

                w::Application.Current.Dispatcher.Invoke(() => _view.Cursor = null);
                return;
            }

            // Copies the criteria into locals so the background task uses the values as they were
            // at submit time, even if the bound properties change meanwhile.
            string memberNo = MemberNo;
            string recordNo = RecordNo;
            string memberName = MemberName;
            string memberPhone = MemberPhone;

            w::Application.Current.Dispatcher.Invoke(() => _view.Cursor = null);

            StatusMessage = "正在查询...";

            List<UserViewModel> list = new List<UserViewModel>();

            try
            {
                // Search runs on a thread-pool task that only fills the local list; the collection
                // is built after the await, which resumes on the calling context.
                await System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var res = memberService.Search(new MemberUseSearchReq()
                    {
                        MemberNo = memberNo,
                        RecordNo = recordNo,
                        MemberName = memberName,
                        MemberPhone = memberPhone
                    });

                    // A response with IsSuccess false leaves the list empty, so it ends as "no
                    // results" rather than as an error, and its message is not shown.
                    if (res.IsSuccess)
                    {
                        res.Data.ForEach(model => { list.Add(new UserViewModel(model)); });
                    }
                });

                SourceUserList = new ObservableCollection<UserViewModel>(list);

                // Selecting index 0 makes the first match the SelectItem right after a successful
                // search.
                if ((SourceUserList != null)&&(SourceUserList.Count > 0))
                {
                    view.lvUsers.SelectedIndex = 0;
                    StatusMessage = "查询成功！";
                }
                else
                {
                    StatusMessage = "无查询结果！";
                }
            }
            catch (Exception)
            {
                ShowErrMsg(Constants.ERR_CONNECT_SERVER);
            }
        }

        /// <summary>
        /// Clears SourceUserList, which removes the previous rows from the list; passing isFlg as
        /// true also shows a modal error box.
        /// </summary>
        void ShowErrMsg(string msg, bool isFlg = false)
        {
            SourceUserList = null;
            ErrMessage = msg;
            StatusMessage = "操作异常！";

            if (isFlg)
            {
                w::MessageBox.Show(msg, "异常提醒", w::MessageBoxButton.OK, w::MessageBoxImage.Error);
            }
        }
    }

    /// <summary>
    /// Wraps one MemberUseModel as a list row; the three note properties split model.Remark on the
    /// full-width slash "／", and model must be non-null before they are read.
    /// </summary>
    public class UserViewModel
    {
        MemberUseModel _mrdoUseDetail;

        public MemberUseModel model
        {
            get { return _mrdoUseDetail; }
            set { _mrdoUseDetail = value; }
        }

        /// <summary>
        /// 矫正前备注
        /// </summary>
        public string BeforeNote
        {
            get
            {
                // Examples: "A" gives "A", "A／B／C" gives "A", and null or empty gives "".
                if (!String.IsNullOrEmpty(model.Remark))
                {
                    if (model.Remark.Contains("／"))
                    {
                        return model.Remark.Split(new string[] { "／" }, StringSplitOptions.None)[0];
                    }
                    else
                    {
                        return model.Remark;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// 矫正中备注
        /// </summary>
        public string CurrentNote
        {
            get
            {
                if (!String.IsNullOrEmpty(model.Remark))
                {
                    // The Contains check guarantees at least two parts, so index 1 always exists;
                    // "A／B" gives "B", and a remark without the slash gives "".
                    if (model.Remark.Contains("／"))
                    {
                        return model.Remark.Split(new string[] { "／" }, StringSplitOptions.None)[1];
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// 矫正后备注
        /// </summary>
        public string AfterNote
        {
            get
            {
                if (!String.IsNullOrEmpty(model.Remark))
                {
                    if (model.Remark.Contains("／"))
                    {
                        string[] parts = model.Remark.Split(new string[] { "／" }, StringSplitOptions.None);
                        // Needs a third part: "A／B／C" gives "C", "A／B" gives "", and any text
                        // after a third slash is ignored.
                        if (parts.Length > 2)
                        {
                            return parts[2];
                        }
                    }
                }
                return "";
            }
        }

        public UserViewModel(MemberUseModel model)
        {
            this.model = model;
        }
    }
}
