/*
 * A view model for one function button on the appointment check-in screen, holding its label, code
 * and colours and acting on the AppointViewModel given to its constructor. A click first runs the
 * shared pre-check-out state query, then picks an action from FuncCode. An empty code changes the
 * group and the call code calls the next person. Any other code passes a chain of guards, each of
 * which shows a warning and resets the input when it fails, and is then applied as a target state
 * to the current check-in person.
 */
using BN_Base.Commands;

namespace BN_Base.ViewModels.JsAppoint
{
    /// <summary>
    /// 检录工功能按钮VM
    /// </summary>
    public class ButtonFuncViewModel : BaseViewModel
    {
        private string _funcName;
        /// <summary>
        /// 功能按键名
        /// </summary>
        public string FuncName
        {
            get => _funcName;
            set => SetProperty(ref _funcName, value);
        }

        private string _funcCode;
        /// <summary>
        /// 功能按键值
        /// </summary>
        public string FuncCode
        {
            get => _funcCode;
            set => SetProperty(ref _funcCode, value);
        }

        private string _backColor;
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackColor
        {
            get => _backColor;
            set => SetProperty(ref _backColor, value);
        }

        private string _borderColor;
        /// <summary>
        /// 边框色
        /// </summary>
        public string BorderColor
        {
            get => _borderColor;
            set => SetProperty(ref _borderColor, value);
        }

        private string _foreColor;
        /// <summary>
        /// 前景色(字体色)
        /// </summary>
        public string ForeColor
        {
            get => _foreColor;
            set => SetProperty(ref _foreColor, value);
        }

        /// <summary>
        /// Buttons start clickable until something sets this to false.
        /// </summary>
        private bool _isEnableClick = true;

        /// <summary>
        /// 是否可以点击
        /// </summary>
        public bool IsEnableClick
        {
            get => _isEnableClick;
            set => SetProperty(ref _isEnableClick, value);
        }

        /// <summary>
        /// Back-reference to the owning screen model, which every click action is routed through.
        /// </summary>
        private AppointViewModel _vm;

        public AppointViewModel vm
        {
            get => _vm;
            set => SetProperty(ref _vm, value);
        }

        public DelegateCommand OnClickFuncCommand { get; set; }
        public ButtonFuncViewModel(AppointViewModel vm)
        {
            this.vm = vm;

            // The can-execute predicate returns true; ObservesProperty makes the command re-query
            // it whenever IsEnableClick changes.
            OnClickFuncCommand = new DelegateCommand(OnClickFunc, (c) => true)
                .ObservesProperty(() => IsEnableClick);
        }


        /// <summary>
        /// 功能点击事件
        /// </summary>
        private async void OnClickFunc(object d)
        {

            // Awaited before any branch, so it runs on every click, including group change and
            // call.
            await AppointHelper.GetPersonStateBeforeCheckOut();

            //认为是换组按钮
            if (string.IsNullOrWhiteSpace(FuncCode))
            {
                this.vm.ChangeGroup();
                return;
            }

            //呼叫
            if (FuncCode == AppointHelper.Callaccheckin)
            {
                this.vm.CallNext();
                return;
            }

            //角色
            if (vm?.securst?.RoleName == null)
            {
                await this.vm.MsgBox("当前登录的账号，角色为空，无法签到！", DefaultWarnColor);
                PublicMethod.ResetInput(this.vm.Sender, this.vm.InputControl);
                return;
            }
            // The role name is lower-cased before the lookup, so Roles only matches entries stored
            // in lower case.
            if (!this.vm.Roles.Contains(vm.securst.RoleName.ToLower()))
            {
                await this.vm.MsgBox($"当前账号角色【{this.vm.securst.RoleName}】\r\n不在以下授权角色说明范围，\r\n【{string.Join(",", this.vm.Roles)}】\r\n无法签到！", DefaultWarnColor);
                PublicMethod.ResetInput(this.vm.Sender, this.vm.InputControl);
                return;
            }
            if (!this.vm.securst.SupportsCheckIn())
            {
                await this.vm.MsgBox("当前账号登录的系统不支持签到功能！", DefaultWarnColor);
                PublicMethod.ResetInput(this.vm.Sender, this.vm.InputControl);
                return;
            }
            if (vm.CurCheckInPerson == null || vm.CurCheckInPerson.HorseInfo == null)
            {
                await this.vm.MsgBox("签到人员信息--或--马匹信息为空，无法签到！", DefaultWarnColor);
                PublicMethod.ResetInput(this.vm.Sender, this.vm.InputControl);
                return;
            }
            if (string.IsNullOrWhiteSpace(AppointHelper.YourCurPersonCaseId))
            {
                // This is the only guard that passes closeAction, so a missing case id also closes
                // the screen after the message.
                await this.vm.MsgBox("人员数据源caseid为空，无法签到！", DefaultWarnColor, closeAction: this.vm.Close);
                PublicMethod.ResetInput(this.vm.Sender, this.vm.InputControl);
                return;
            }
            //将模型里面查询出来的车号数据同步一份到检录工的缓存数据，为下面给核心服务端传递参数提供数据
            IntSpecialityAppointInfoViewModel.Manager.Setlist(vm.CurCheckInPerson);

            //目标状态
            BN_Entities.PerList_A targetState = (BN_Entities.PerList_A)int.Parse(FuncCode);

            // FuncCode text such as "3" is parsed and cast to PerList_A value 3.
            // TransferTargetState then maps that value against the current person, and the result
            // is passed to ChangePersonState together with the button's name.
            vm.ChangePersonState(
                vm.CurCheckInPerson,
                AppointHelper.TransferTargetState(vm.CurCheckInPerson, targetState),
                isCorrect: true,
                IsChangeType: false, isOnCorrectNextThenCheckIn: false,
                funcName: FuncName);
        }

    }
}
