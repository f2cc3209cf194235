/*
 * Drives a dialog that changes a staff member's position. The submit command checks the staff
 * number, asks for confirmation, checks the current position data and then writes the new position
 * text from the view. A failed step shows a message dialog by its code and ends the submit early,
 * so at most one update call is made per click. The two later service calls run through Task.Run,
 * while checkStaff is awaited directly, and IsShow receives a progress label with the staff number
 * before each of those two stages. The service is created in the constructor and kept for the life
 * of the view model.
 */
using System;
using System.Threading.Tasks;

using BN_Base.Commands;
using BN_Base.Payload;

using Utility.Tool.Controls.Receiver;
using Newtonsoft.Json;

using BDA01.Views;
using BDA01.IServices;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;

namespace BDA01.ViewModels.StaffOperator
{
    public class ChangePositionViewModel : BN_Base.ViewModels.BaseViewModel
    {
        #region property

        private String _StaffNo;
        public String StaffNo
        {
            get => _StaffNo;
            set => Set("StaffNo", ref _StaffNo, value);
        }

        private Boolean _IsSub = true;
        public Boolean IsSub
        {
            get => _IsSub;
            set => Set("IsSub", ref _IsSub, value);
        }

        private Boolean _IsPlus = true;
        public Boolean IsPlus
        {
            get => _IsPlus;
            set => Set("IsPlus", ref _IsPlus, value);
        }

        private Boolean _IsShowProgressDlg = false;
        public Boolean IsShowProgressDlg
        {
            get => _IsShowProgressDlg;
            set => Set("IsShowProgressDlg", ref _IsShowProgressDlg, value);
        }

        /// <summary>
        /// Holds the progress label written by OnClickSubmitFunc before each service stage; for
        /// staff 123 the number 123 is formatted into the label.
        /// </summary>
        private String _IsShow;
        public String IsShow
        {
            get => _IsShow;
            set => Set("IsShow", ref _IsShow, value);
        }

        private Boolean _IsSyncRounds = false;
        public Boolean IsSyncRounds
        {
            get => _IsSyncRounds;
            set => Set("IsSyncRounds", ref _IsSyncRounds, value);
        }

        private Object _ProgressDialog = null;
        public Object ProgressDialog
        {
            get => _ProgressDialog;
            set => Set("ProgressDialog", ref _ProgressDialog, value);
        }

        private DelegateCommand _OnClickSubmitCommand;
        public DelegateCommand OnClickSubmitCommand
        {
            get => _OnClickSubmitCommand;
            set => Set("OnClickSubmitCommand", ref _OnClickSubmitCommand, value);
        }

        private BDA01.IServices.IBDA01Service _bda01Service;
        public BDA01.IServices.IBDA01Service bda01Service
        {
            get => _bda01Service;
            set => Set("bda01Service", ref _bda01Service, value);
        }

        private String _staffId;
        public String staffId
        {
            get => _staffId;
            set => Set("staffId", ref _staffId, value);
        }
        private String _typeId;
        public String typeId
        {
            get => _typeId;
            set => Set("typeId", ref _typeId, value);
        }

        private ChangePositionView _view;
        public ChangePositionView view
        {
            get => _view;
            set => Set("view", ref _view, value);
        }
        #endregion

        #region constructor

        /// <summary>
        /// The staffId argument is not stored: staffId is read once here from the view's staffNo
        /// text box, so later edits in that box reach the submit flow only if staffId is set again.
        /// </summary>
        public ChangePositionViewModel(ChangePositionView view, String staffId, String typeId)
        {
            // Creates the concrete BDA01Service through its parameterless constructor and holds it
            // behind the IBDA01Service interface.
            _bda01Service = Activator.CreateInstance<BDA01Service>();
            this.view = view;

            this.staffId = view.staffNo.Text;
            this.typeId = typeId;

            // submit
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmitFunc, (p) => { return true; });
        }
        #endregion

        #region method

        /// <summary>
        /// Runs the change as a chain of guarded steps, so the update runs only after the staff
        /// check, a YES confirmation and a successful position check.
        /// </summary>
        public async void OnClickSubmitFunc(Object obj)
        {
            // check empty
            if (staffId == "")
            {
                // Only an exact empty string is caught here; a null staffId goes on to checkStaff.
                WindowShowDialog w = Activator.CreateInstance<WindowShowDialog>();
                ShowDialog(w);
                Action action = () => ShowMessage(w, "ML0001");
                action();
                return;
            }

            // staff not found.
            Res<Boolean> resultStaffNo = await this.bda01Service.checkStaff(staffId);
            // Any failed lookup, whatever its cause, is reported with the single code ML0027.
            if(resultStaffNo.isSucceed == false)
            {
                WindowShowDialog w = Activator.CreateInstance<WindowShowDialog>();
                ShowDialog(w);
                Action action = () => ShowMessage(w, "ML0027");
                action();
                return;
            }


            // 確認ウィンドウ
            WindowShowDialog dw = Activator.CreateInstance<WindowShowDialog>();
            ShowDialog(dw);
            Action ac = () => ShowMessage(dw, "ML0036");
            ac();

            // no:0, yes:1
            int responseCount = (dw.responseType == WindowShowDialog.ResponseType.YES) ? 1 : 0;
            // Any response other than YES maps to 0 and stops here, before either Task.Run call.
            if (responseCount == 0) { return; }

            // select detail table
            IsShow = String.Format("社員No. {0}：役職更新_1", staffId);
            // Runs on a worker thread with the current staffId and typeId; for example, "123" and
            // "1" are passed through unchanged.
            Res<Tuple<Boolean, EM_AFI02_STAFF_INFO>> result = await Task.Run(() => this.bda01Service.checkStaffYakushoku(this.staffId, this.typeId));

            // change staff info is error
            if (result.isSucceed == false)
            {
                // On failure the message code comes from the returned record's StaffJobDtaiCd,
                // with staffId as its only parameter, so body and Item2 must be set even when
                // isSucceed is false.
                String msgID = result.body.Item2.StaffJobDtaiCd;
                String[] messageParams = new String[] {
                    staffId
                };
                WindowShowDialog w = Activator.CreateInstance<WindowShowDialog>();
                ShowDialog(w);
                Action action = () => ShowMessage(w, msgID, messageParams);
                action();
                return;
            }

            Debug.Log.WriteLine(JsonConvert.SerializeObject(result));
            IsShow = String.Format("社員No. {0}：役職更新_2", staffId);
            // update change staff
            String position = this.view.inputText.Text;
            // The position is copied from inputText into a local before Task.Run, so the worker
            // gets a plain string and does not touch the control.
            Res<Boolean> resultRes = await Task.Run(() => this.bda01Service.updateChangeStaff(staffId, position));

            if (resultRes.isSucceed == false)
            {
                WindowShowDialog w = Activator.CreateInstance<WindowShowDialog>();
                ShowDialog(w);
                // A failed update is reported with the fixed code ML0004 rather than a code from
                // the result.
                Action action = () => ShowMessage(w, "ML0004");
                action();
                return;
            }

            Debug.Log.WriteLine(JsonConvert.SerializeObject(resultRes));

            // ML0005:正常に変更が完了しました。
            WindowShowDialog w2 = Activator.CreateInstance<WindowShowDialog>();
            ShowDialog(w2);
            Action ab = () => ShowMessage(w2, "ML0005");
            ab();
            return;
        }

        /// <summary>
        /// Stores the chosen number in StaffNo, which is separate from the staffId used by submit,
        /// and closes this view.
        /// </summary>
        private void infoStaffNo(String s)
        {
            StaffNo = s;
            this.view.Close();
        }

        private void WindowClose()
        {
            // The owner must be a StaffOperatorView or the cast throws; this view is closed first,
            // then its owner.
            StaffOperatorView view = (StaffOperatorView)this.view.Owner;
            this.view.Close();
            view.Close();
        }
        #endregion
    }
}
