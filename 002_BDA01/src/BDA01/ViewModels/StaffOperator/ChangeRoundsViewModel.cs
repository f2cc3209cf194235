/*
 * Lets a staff operator pick a round count with minus and plus commands and submit it for one
 * staff member. Rounds stays between 0 and 10, and the IsSub and IsPlus flags say whether each
 * button should be active. On submit, a progress dialog is shown and the count is sent to the
 * service on a worker thread. The JSON reply is read, a message is shown, and the view is closed
 * only on success.
 */
using BDA01.IServices;
using BDA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Views;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using MaterialDesignThemes.Wpf;
using System.Threading.Tasks;

namespace BDA01.ViewModels.StaffOperator
{
    public class ChangeRoundsViewModel : BaseViewModel
    {
        /// <summary>
        /// Unsigned, so the decrement guard is what keeps it from wrapping below zero; the commands
        /// keep it between 0 and 10.
        /// </summary>
        private uint rounds;

        /// <summary>
        /// 递减Command是否可用
        /// </summary>
        private bool _canClickSub = true;

        /// <summary>
        /// 累加Command是否可用
        /// </summary>
        private bool _canClickPlus = true;

        /// <summary>
        /// 是否为不显示进度框后的第一次加载（用于动画激活的判断）
        /// </summary>
        private bool _isNotFistShowProgressDlg;

        /// <summary>
        /// Holds a new ProgressDialog while a submit is running and is set back to null when the
        /// result is shown.
        /// </summary>
        private object _progressDialog;
        private string _staffId;
        private string _typeId;
        private IBDA01Service _bda01Service;
        private DelegateCommand _clickSubCommand;
        private DelegateCommand _clickPlusCommand;
        private DelegateCommand _clickSubmitCommand;
        private ChangeRoundsView _view;

        public uint Rounds
        {
            get { return rounds; }
            set { SetProperty(ref rounds, value); }
        }

        public bool IsSub
        {
            get { return _canClickSub; }
            set { SetProperty(ref _canClickSub, value); }
        }

        public bool IsPlus
        {
            get { return _canClickPlus; }
            set { SetProperty(ref _canClickPlus, value); }
        }

        public bool IsShowProgressDlg
        {
            get { return _isNotFistShowProgressDlg; }
            set { SetProperty(ref _isNotFistShowProgressDlg, value); }
        }

        public object ProgressDialog
        {
            get { return _progressDialog; }
            set { SetProperty(ref _progressDialog, value); }
        }

        public string staffId
        {
            get { return _staffId; }
            set { SetProperty(ref _staffId, value); }
        }

        public string typeId
        {
            get { return _typeId; }
            set { SetProperty(ref _typeId, value); }
        }

        public IBDA01Service bda01Service
        {
            get { return _bda01Service; }
            set { SetProperty(ref _bda01Service, value); }
        }

        /// <summary>
        /// 递减轮数
        /// </summary>
        public DelegateCommand OnClickSubCommand
        {
            get { return _clickSubCommand; }
            set { SetProperty(ref _clickSubCommand, value); }
        }

        /// <summary>
        /// 累加轮数
        /// </summary>
        public DelegateCommand OnClickPlusCommand
        {
            get { return _clickPlusCommand; }
            set { SetProperty(ref _clickPlusCommand, value); }
        }

        public DelegateCommand OnClickSubmitCommand
        {
            get { return _clickSubmitCommand; }
            set { SetProperty(ref _clickSubmitCommand, value); }
        }

        public ChangeRoundsView view
        {
            get { return _view; }
            set { SetProperty(ref _view, value); }
        }

        public ChangeRoundsViewModel(ChangeRoundsView view, string staffId, string typeId)
        {
            this.view = view;
            this.staffId = staffId;
            this.typeId = typeId;
            // The service is created here rather than passed in; the public property can swap it
            // before a submit.
            bda01Service = new BDA01Service();

            // The command can always run; enabling or disabling the button depends on the IsSub
            // and IsPlus flags, not on this predicate.
            this.OnClickSubCommand = new DelegateCommand(o => true, "OnClickSubCommand")
                                     .OnDo(o =>
                                     {
                                         // Rounds is unsigned, so this check stops a click at 0
                                         // from wrapping the count around to its maximum value.
                                         if (this.Rounds > 0)
                                         {
                                             this.Rounds -= 1;
                                         }

                                         // When the count reaches 0, the minus button is disabled.
                                         // For example, a click at 1 drops the count to 0 and sets
                                         // IsSub to false.
                                         if (this.Rounds <= 0)
                                         {
                                             this.IsSub = false;
                                         }

                                         // Any decrement leaves the count below the cap, so plus
                                         // is re-enabled. For example, a click at 10 gives 9 and
                                         // sets IsPlus back to true.
                                         this.IsPlus = true;
                                     });

            this.OnClickPlusCommand = new DelegateCommand(o => true, "OnClickPlusCommand")
                                      .OnDo(o =>
                                      {
                                          // For example, a click at 9 gives 10, which disables
                                          // plus just below. The increment itself has no cap and
                                          // relies on the disabled flag.
                                          this.Rounds += 1;
                                          this.IsSub = true;

                                          // 设置步骤数上限
                                          if (this.Rounds >= 10)
                                          {
                                              this.IsPlus = false;
                                          }
                                      });

            this.OnClickSubmitCommand = new DelegateCommand(o => true, "OnClickSubmitCommand")
                                        .OnDo(OnClickSubmitFunc);
        }

        /// <summary>
        /// 提交轮数
        /// </summary>
        /// <param name="obj">参数</param>
        public async void OnClickSubmitFunc(object obj)
        {
            // The progress state is set before the request so the dialog shows while the service
            // call is pending.
            this.IsShowProgressDlg = true;
            this.ProgressDialog = new ProgressDialog();

            // Closes the shared bottom dialog first. The Wait holds the calling thread for 300 ms
            // before the request starts.
            if(DialogHost.IsDialogOpen("BottomDialog"))
            {
                DialogHost.Close("BottomDialog");
                Task.Delay(300).Wait();
            }

            try
            {
                // RunId carries the selected round count.
                ChangeRoundsEntity entity = new ChangeRoundsEntity()
                {
                    RunId = Rounds,
                    StaffId = this.staffId
                };

                string sessionId = EntityHelper.GetUserProfile().SessionId;
                // The blocking service call runs on a thread-pool thread, so the awaiting caller
                // resumes when the JSON string arrives.
                string resultStr = await Task.Run(() => this.bda01Service.ChangeRounds(entity.ToJson(),
                                                                                       sessionId));
                // A reply missing "rState" or "KeyCode", or one that is not valid JSON, throws
                // here or below and ends in the catch branch.
                Dictionary<string, Object> resultObj = JsonConvert.DeserializeObject<Dictionary<string, Object>>(resultStr);
                string resultState = resultObj[@"rState"].ToString();

                string titleStr = string.Empty;
                // "1" is the only success value. The returned KeyCode is appended to the message
                // title.
                if (resultState == "1")
                {
                    titleStr = "新的轮数编码" + resultObj[@"KeyCode"].ToString();
                }
                else
                {
                    titleStr = "修改轮数失败";
                }

                OnSubmitButtonClicked(this.view, resultState, titleStr, true);
            }
            catch (Exception)
            {
                // Every failure passes state "0" with close false, so the window stays open for
                // another try.
                OnSubmitButtonClicked(this.view, "0", "修改轮数失败", false);
            }
        }

        /// <summary>
        /// 提交的结果: 提示 title, 成功 (state "1") 且 close 时关闭窗口
        /// </summary>
        private void OnSubmitButtonClicked(ChangeRoundsView view, string state, string title, bool close)
        {
            // Clears the progress state before the message box so the dialog is gone when the
            // result appears.
            this.IsShowProgressDlg = false;
            this.ProgressDialog = null;
            MessageBoxDlg.MessageBoxDlg.Show(title);
            // A non-"1" state from the service also leaves the window open, even though close is
            // true on that path.
            if (state == "1" && close)
            {
                view.OnCloseWindow();
            }
        }
    }
}
