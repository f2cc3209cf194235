/*
 * Runs a dialog that authorizes a protected function in one of three ways: an authorizer account
 * and password checked by the service, a staff card whose RFID is looked up and checked against
 * the view's right code, or a hand card passed to the shared scanning routine. The commands take
 * the view itself as their parameter. The right code and branch code are read from that view.
 * Switching to card mode starts both card readers through SetReadMode, and closing the window
 * stops them. Service calls run off the UI thread, and UI changes go back through a Dispatcher.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Views;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace BN_Base.ViewModels.FuchAuth
{
    //功能授权视图模型
    public class FuncAuthViewModel : BaseViewModel, IHandCardExecute, IStaffCardExecute
    {
        #region private
        private string _userName;
        private string _passWord;
        private string _errMsg;
        /// <summary>
        /// Backs IsVisMode even though its name differs from the property's; the setter raises the
        /// change under the property's name.
        /// </summary>
        private string _enableModeBtn;
        private string _enableModeBtn1;
        private string _inputNo;
        private string _title;
        private string _isVisNum;
        private string _isVisLetter;
        /// <summary>
        /// Set by the keyboard callback and polled by OnClickSubmit's wait loop, which then resets
        /// it.
        /// </summary>
        private bool _isPassInput;
        #endregion
        #region public
        public string UserName
        {
            get { return _userName; }
            set
            {
                SetProperty<string>(ref this._userName, value);
            }
        }

        public string PassWord
        {
            get { return _passWord; }
            set
            {
                SetProperty<string>(ref this._passWord, value);
            }
        }


        public string ErrMsg
        {
            get { return _errMsg; }
            set
            {
                SetProperty<string>(ref this._errMsg, value);
            }
        }

        /// <summary>
        /// Unlike UserName, these setters assign directly and raise PropertyChanged on every set,
        /// even when the value is unchanged.
        /// </summary>
        public String IsVisMode
        {
            get { return _enableModeBtn; }
            set
            {
                _enableModeBtn = value;
                OnPropertyChanged("IsVisMode");

            }
        }
        public String IsVisMode1
        {
            get { return _enableModeBtn1; }
            set
            {
                _enableModeBtn1 = value;
                OnPropertyChanged("IsVisMode1");

            }
        }

        public string InputNo
        {
            get { return _inputNo; }
            set
            {
                _inputNo = value;
                OnPropertyChanged("InputNo");

            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");

            }
        }



        public String IsVisNum
        {
            get { return _isVisNum; }
            set
            {
                _isVisNum = value;
                OnPropertyChanged("IsVisNum");

            }
        }
        public String IsVisLetter
        {
            get { return _isVisLetter; }
            set
            {
                _isVisLetter = value;
                OnPropertyChanged("IsVisLetter");

            }
        }
        /// <summary>
        /// Private, so bindings do not read it; it only signals between the keyboard thread and the
        /// waiting task.
        /// </summary>
        private bool IsPassInput
        {
            get { return _isPassInput; }
            set
            {
                SetProperty<bool>(ref this._isPassInput, value);
            }
        }

        public DelegateCommand LoginCommand { get; set; }

        public DelegateCommand OnClickButtonCommand { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; set; }
        #endregion

        private IBNBaseService bnService { get; set; }
        public FuncAuthView view { get; set; }

        //构造函数
        public FuncAuthViewModel(FuncAuthView view, string msg)
        {
            #region 初始化

            this.view = view;
            // Resolved once from the container; every authorization lookup in this class goes
            // through this service.
            this.bnService = BN_Base.Ioc.Container.Instance.Resolve<IBNBaseService>();
            // Each command can always execute; the view must be passed as the parameter because
            // the handlers cast it to FuncAuthView or Window.
            this.LoginCommand = new DelegateCommand(new Action<object>(this.Login), new Func<object, bool>(p =>
            {
                return true;
            }));
            this.OnClickButtonCommand = new DelegateCommand(new Action<object>(this.OnClickButton), new Func<object, bool>(p =>
            {
                return true;
            }));
            this.OnClickSubmitCommand = new DelegateCommand(new Action<object>(this.OnClickSubmit), new Func<object, bool>(p =>
            {
                return true;
            }));

            #endregion
            // The message passed by the caller becomes the dialog title.
            Title = msg;
            // Makes both card handlers leave read mode when the dialog closes, even if it closes
            // while still in card mode.
            view.Closed += delegate { this.StopReadMode(); };
        }
        //开启授权模式-使用手卡和 员工卡授权
        public void SetReadMode()
        {
            // Registers this object as the callback target, so scanned hand cards reach Execute
            // and staff cards reach StaffExecute.
            ActDllHandler.SetReadMode(this);//开启授权
            StaffCardHandler.SetReadMode(this);
        }
        //关闭授权模式-使用手卡和 员工卡授权
        public void StopReadMode()
        {
            ActDllHandler.StopReadMode();//关闭授权
            StaffCardHandler.StopReadMode();
        }

        //手卡事件
        public bool Execute(Dictionary<string, object> parameters)
        {
            // A missing key or a value of another type throws here, since this is a direct
            // dictionary index and cast.
            HandCard _handCard = (HandCard)parameters["HandCardInfo"];//拿到的手卡信息
            DistributionCenterInfo S_CenterInfo = ExcuteCommonHandCard.HandCardScanning(parameters);//执行公共手卡方法--所有手卡办理都可以使用



            // Returns true whatever the scanning call yields.
            return true;
        }


        #region 逻辑层方法


        //员工卡事件
        public void StaffExecute(string rfid)
        {
            // Runs on a worker thread so the service calls do not block the UI; the continuation
            // closes the loading overlay after an early return, a success or a caught error.
            Task.Run(() =>
            {

                try
                {
                    this.view.Dispatcher.Invoke(() => { BN_Utils.Helpers.UIHelper.ShowLoading(); });
                    Dictionary<string, object> exeParm = new Dictionary<string, object>()
                    {
                        {"RFIDNum",rfid}
                    };
                    // A null entity means no staff record matches the RFID; the warning is shown
                    // and no authorization check is made.
                    var Entity = this.bnService.StaffCard(exeParm);
                    if (Entity == null)
                    {
                        this.view.Dispatcher.Invoke(
                        new Action(delegate
                        {
                            BN_Utils.Helpers.UIHelper.ShowWarningAlert("扫描卡员工档案不存在，请重试！", "确定", () => { }, true);
                        }));
                        return;
                    }
                    // 员工有该功能的权限时授权
                    exeParm.Add("rightCode", this.view.funcRightCode);
                    // Same service call as the password login but without UserName or Password, so
                    // the check rests on the card lookup and the right code.
                    var Result = this.bnService.RightCodeNoLogText(exeParm);
                    // Only the auth flag decides here; a non-null ReturnValue does not block
                    // success as it does in Login.
                    if (Convert.ToBoolean(Result["auth"]))
                    {
                        // Passes the staff number, or the raw RFID when the record carries no
                        // staff info.
                        this.view.Dispatcher.Invoke(() => this.view.Authorized(Entity.staffInfo?.staffNo ?? rfid));
                    }
                    else
                    {
                        ShowErrMsg(Result["ReturnValue"]?.ToString() ?? "授权错误。");
                    }

                }
                catch (Exception ex)
                {
                    // Errors here are only logged; no alert is shown for a failed card read.
                    BN_Utils.Utils.Logger.Error("读取员工卡异常", ex);
                }

            }).ContinueWith((t) =>
            {
                this.view.Dispatcher.Invoke(() => { BN_Utils.Helpers.UIHelper.CloseLoading(); });
            });
        }

        #endregion

        

        #region 视图方法
        //验证授权员
        private async void Login(object p)
        {


            // Shown on the UI thread before the work starts; the continuation closes it however
            // the task ends.
            BN_Utils.Helpers.UIHelper.ShowLoading();
            await Task.Run(() =>
            {
                try
                {


                    // Returning here exits only the lambda, so the progress-bar reset further down
                    // is skipped, but ShowErrMsg has already reset it.
                    if (string.IsNullOrEmpty(this.UserName))
                    {
                        ShowErrMsg("请输入授权员账号");
                        return;
                    }

                    if (string.IsNullOrEmpty(this.PassWord))
                    {
                        ShowErrMsg("请输入授权员密码");
                        return;
                    }

                    // The right code comes from the command parameter, while BranchCode below is
                    // read from the view field.
                    Dictionary<string, object> exePram = new Dictionary<string, object>()
                {
                    {"rightCode",(p as FuncAuthView).funcRightCode}
                };

                    exePram.Add("Password", this.PassWord);
                    exePram.Add("UserName", this.UserName);
                    exePram.Add("BranchCode", this.view._params["BranchCode"].ToString());

                    var Result = this.bnService.RightCodeNoLogText(exePram);
                    bool isCanAuth = Convert.ToBoolean(Result["auth"]);
                    // Success needs auth true and no ReturnValue. For example, auth true with
                    // ReturnValue "x" shows "x", and auth false with ReturnValue null shows the
                    // generic error.
                    if (isCanAuth && Result["ReturnValue"] == null)
                    {
                        // Records the authorizer account application-wide for the operation that
                        // follows.
                        App.AuthOperatorNo = this.UserName;
                        (p as Window).Dispatcher.Invoke(
                            new Action(
                            ()
                            => {
                                // Either choice closes the dialog; DialogResult tells the caller
                                // true for continue and false for cancel.
                                BN_Utils.Helpers.UIHelper.ShowChooseAlert(
                            "授权成功！", "继续操作", () =>
                            {
                                (p as Window).DialogResult = true;
                                (p as Window).Close();
                            }, "取消", () =>
                            {
                                (p as Window).DialogResult = false;
                                (p as Window).Close();
                            });
                            }));

                    }
                    else
                    {
                        if (Result["ReturnValue"] != null)
                            ShowErrMsg(Result["ReturnValue"].ToString());
                        else
                            ShowErrMsg("授权错误。");
                    }


                }
                catch (Exception ex)
                {
                    // Any exception thrown inside the try, from the service call or the result
                    // conversion, is logged and shown with its full text.
                    BN_Utils.Utils.Logger.Error("验证授权异常:" + ex);
                    ShowErrMsg("授权错误:" + ex);
                }
                // Stops the indeterminate progress bar on every path that did not return early.
                App.Current.Dispatcher.Invoke(
               new Action(
               () =>
               {
                   view.pb1.IsIndeterminate = false;
               }));
            }).ContinueWith(t =>
            {
                (p as Window).Dispatcher.Invoke(() => { BN_Utils.Helpers.UIHelper.CloseLoading(); });
            });


        }

        //授权模式方式切换
        private void OnClickButton(object obj)
        {
            // A visible password grid means password mode is active, so the click switches to card
            // mode; otherwise it switches back.
            if ((obj as FuncAuthView).gridAuth.Visibility == System.Windows.Visibility.Visible)
            {
                // Drops any RFID left in the shared parameters before card mode starts.
                this.view._params.Remove("RFIDNum");
                (obj as FuncAuthView).gridAuth.Visibility = System.Windows.Visibility.Hidden;
                (obj as FuncAuthView).gridHandCard.Visibility = System.Windows.Visibility.Visible;
                (obj as FuncAuthView).EnableModeBtn.Content = "员工卡授权";
                // Starts listening on both the hand card and staff card readers.
                this.SetReadMode();




            }
            else
            {

                (obj as FuncAuthView).gridAuth.Visibility = System.Windows.Visibility.Visible;
                (obj as FuncAuthView).gridHandCard.Visibility = System.Windows.Visibility.Hidden;
                (obj as FuncAuthView).EnableModeBtn1.Content = "授权模式";
                // Stops both readers, so cards scanned in password mode are not handled.
                this.StopReadMode();
            }
        }

        //打开键盘
        private async void OnClickSubmit(object obj)
        {

            // This thread blocks in the synchronous Invoke while the keyboard runs on the UI
            // thread.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                string InputValue = "";
                this.view.Dispatcher.Invoke(
            new Action(delegate
            {
                // The entered text is read from the returned Value.
                InputValue = BN_Utils.Helpers.UIHelper.ShowInputKeyBoard("", BN_Utils.Common.PubFun.VkCodeToString(BN_Utils.Coms.ConstValue.KeyBoard_KeyCode.PASSWORD), 256, false).Value;

                // Blank or whitespace input keeps the current password.
                if (!string.IsNullOrWhiteSpace(InputValue))
                {
                    PassWord = InputValue;
                }
                // Set even when the input is blank, so the loop below always ends once the
                // keyboard call returns.
                IsPassInput = true;
            }));
            });
            thread.Start();
            // Spins on a pool thread until the flag is set, then clears it so the next keyboard
            // opening starts from false.
            await Task.Run(() =>
            {
                while (true)
                {
                    if (IsPassInput == true)
                    { IsPassInput = false; break; }
                }
            });


        }
        //错误 提示框
        public void ShowErrMsg(string msg)
        {
            // Both calls marshal to the view's thread, so this method can be called from worker
            // threads; the progress bar is reset before the alert appears.
            this.view.Dispatcher.Invoke(
               new Action(
               () =>
               {
                   this.view.pb1.IsIndeterminate = false;
               }));

            this.view.Dispatcher.Invoke(() =>
            {
                BN_Utils.Helpers.UIHelper.ShowErrorAlert(msg, "确定", () => { }, true);
            });

        }


        #endregion
    }
}
