/*
 * Backs one staff member's tile on a staff board: read-only properties pass values through from a
 * JSStaffInfoModel, and the action methods send staff operations to that model together with the
 * IBDA01Service. Most actions follow one pattern. They put a progress text in the tile's tooltip
 * through ShowErrMsg, run the model call in a Task.Factory.StartNew task, report BnException
 * through Util.ShowMessage, and clear the tooltip in a ContinueWith continuation. The parent
 * JsTypeViewModel links the tile to the ShowMode2ViewModel board, which clicks and tooltip updates
 * use to reach the board's selection and the other tiles. Singleton.RunAsyn and the Singleton
 * assign-room fields are shared with code outside this class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using BDA01.Common;
using BDA01.Models;
using BN_Base.Comm;
using BN_Base.ViewModels;
// 看板 (BDA01Model / BDA01ViewModel 为 ShowMode2ViewModel 的另一名称)
using BDA01Model = BDA01.ViewModels.ShowMode2.ShowMode2ViewModel;
using BDA01ViewModel = BDA01.ViewModels.ShowMode2.ShowMode2ViewModel;
// 右键菜单项 (RightMouseItem 是另一产品的菜单, 未编入)
using RightMouseItem = System.Object;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// One instance wraps one JSStaffInfoModel; ShowErrMsg can find other instances for the same
    /// StaffId through the board tree.
    /// </summary>
    public class JSStaffViewModel : BaseViewModel
    {
        private JSStaffInfoModel _model;
        /// <summary>
        /// The getter creates an empty JSStaffInfoModel on first read if none was set, so reading
        /// model never yields null; assigning null only causes a fresh empty model on the next
        /// read.
        /// </summary>
        public JSStaffInfoModel model
        {
            get { return (this._model ?? (this._model = new JSStaffInfoModel())); }
            set { this._model = value; }
        }

        #region 员工编号

        /// <summary>
        /// This and the following read-only properties only forward to model fields or model
        /// methods, and this class raises no change notification for them.
        /// </summary>
        public string StaffNo
        {
            get { return this.model.StaffNo; }
        }

        #endregion
        #region 性别

        public string StaffSex
        {
            get { return this.model.GetStaffSex(); }
        }

        #endregion
        #region 工号状态

        public string StaffStatus
        {
            get { return this.model.GetStaffStatus(); }
        }

        #endregion

        #region 背景颜色

        public string BackColor
        {
            get { return this.model.GetBackColor(); }
        }

        #endregion

        #region 加班

        public string StaffOverTimeIcon
        {
            get { return this.model.GetOverTimeIcon(); }
        }

        #endregion

        #region 图标

        public string Icon
        {
            get { return this.model.Icon; }
        }

        #endregion

        #region 图标颜色

        public string IconColor
        {
            get { return this.model.IconColor; }
            // Writes straight into the model and raises no change notification.
            set { if (this.model != null) { this.model.IconColor = value; } }
        }

        #endregion

        #region 加锁图标

        public string StaffLockIcon
        {
            get { return this.model.StaffLockIcon; }
        }

        #endregion

        #region 分组名称

        public string GroupName
        {
            get { return this.model.GroupName; }
        }

        #endregion

        #region 服务类型名称

        public string ServiceTypeName
        {
            get { return this.model.ServiceTypeName; }
        }

        #endregion

        #region 房间号

        public string RoomNo
        {
            get { return this.model.RoomNo; }
        }

        #endregion

        #region 剩余时间

        public string LeftTime
        {
            get { return this.model.LeftTime; }
        }

        #endregion
        #region 轮数

        public string Rounds
        {
            get { return this.model.Rounds; }
        }

        #endregion

        #region 右键功能列表

        private System.Collections.ObjectModel.ObservableCollection<RightMouseItem> _sourceRightMouseFunc;
        public System.Collections.ObjectModel.ObservableCollection<RightMouseItem> SourceRightMouseFunc
        {
            get { return this._sourceRightMouseFunc; }
            // Raises the notification on each assignment, including one that assigns the same
            // collection again.
            set
            {
                this._sourceRightMouseFunc = value;
                // OnPropertyChanged here is the private Action<string> that hides the base member
                // and forwards to base.OnPropertyChanged.
                if (this.OnPropertyChanged != null)
                {
                    this.OnPropertyChanged("SourceRightMouseFunc");
                }
            }
        }

        #endregion

        #region 剩余时间颜色

        private string _leftTimeColor;
        public string LeftTimeColor
        {
            get { return this._leftTimeColor; }
            set
            {
                // The comparison suppresses the notification when the colour text does not change.
                if (value != this._leftTimeColor)
                {
                    this._leftTimeColor = value;
                    if (this.OnPropertyChanged != null)
                    {
                        this.OnPropertyChanged("LeftTimeColor");
                    }
                }
            }
        }

        #endregion

        #region Click Staff Command

        private BN_Base.Commands.DelegateCommand _onClickStaffCommand;
        public BN_Base.Commands.DelegateCommand OnClickStaffCommand
        {
            get { return this._onClickStaffCommand; }
            set { this._onClickStaffCommand = value; }
        }

        #endregion

        /// <summary>
        /// 属性已变 (通知界面)
        /// </summary>
        private new Action<string> OnPropertyChanged => base.OnPropertyChanged;

        /// <summary>
        /// Holds the text of the current operation; ShowErrMsg sets and clears it, and through the
        /// tree walk it can also set it on other instances for the same staff.
        /// </summary>
        private string _leftTimeToolTip;
        /// <summary>
        /// 剩余时间处的提示 (正在进行的操作)
        /// </summary>
        public string LeftTime_ToolTip
        {
            get { return this._leftTimeToolTip; }
            // Raises the notification on every set, even when the value is unchanged.
            set { this._leftTimeToolTip = value; base.OnPropertyChanged("LeftTime_ToolTip"); }
        }

        /// <summary>
        /// 时间数据的错误提示
        /// </summary>
        public string TimeDataErr { get; set; }

        /// <summary>
        /// The parent staff-type view model; its UserControlModel is the path to the board for
        /// clicks, assign-room handling and tooltip fan-out.
        /// </summary>
        private JsTypeViewModel _viewModel;
        public JsTypeViewModel viewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }

        /// <summary>
        /// Not set by the constructor; every model action below passes this value, so it needs to
        /// be assigned before an action is run.
        /// </summary>
        private IServices.IBDA01Service _iBDA01Service;
        public IServices.IBDA01Service bda01Service
        {
            get { return this._iBDA01Service; }
            set { this._iBDA01Service = value; }
        }

        /// <summary>
        /// The constructor stores both arguments and prepares the tile's initial colour and click
        /// command.
        /// </summary>
        public JSStaffViewModel(JsTypeViewModel viewModel, JSStaffInfoModel model)
        {
            this.model = model;
            this.viewModel = viewModel;

            // The backing field starts as null, so this assignment passes the inequality check and
            // raises LeftTimeColor.
            this.LeftTimeColor = "LightGray";
            this.OnClickStaffCommand = new BN_Base.Commands.DelegateCommand();
            // Clicking the tile runs ClickStaff with the command parameter, which ClickStaff
            // ignores.
            this.OnClickStaffCommand.ExecuteAction = new Action<object>(this.ClickStaff);
        }

        /// <summary>
        /// Each of the three casts is checked, so if viewModel is missing or the chain does not
        /// lead to a ShowMode2ViewModel, the click does nothing.
        /// </summary>
        private void ClickStaff(object o)
        {
            if (null != viewModel)
            {
                BDA01Model bda01Model = viewModel.UserControlModel as BDA01Model;
                if (null != bda01Model)
                {
                    var bda01ViewModel = bda01Model.ViewModel as BDA01ViewModel;
                    if (null != bda01ViewModel)
                    {
                        // The board's previous selection is cleared before this tile is
                        // highlighted and recorded.
                        bda01ViewModel.UnSelectItemImage();

                        this.model.ChangeBGColor(true);
                        // Records this tile as the current staff of its parent type view model.
                        viewModel.CurrentStaff = this;
                    }
                }
            }
        }

        private void GetLoadRoomStaffNo()
        {
        }

        /// <summary>
        /// 安排服务
        /// </summary>
        /// <param name="itemId">项目ID</param>
        /// <param name="cardNo">房间卡号</param>
        /// <param name="roomNo">房间号</param>
        public Task StartServer(string itemId, string cardNo, string roomNo)
        {
            // The progress text is set on the calling thread before the work starts, so the
            // tooltip already shows it while the service call runs.
            this.ShowErrMsg("安排服务...");
            // The model call runs in a separate task so the caller does not wait for the service.
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.StartServer(itemId, cardNo, roomNo, this.bda01Service);
                    // When RunAsyn is set after the call, a second untracked task resets it later.
                    // The outer task and the returned task do not wait for that reset.
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            // Worked example: an action that finishes at t=0 with RunAsyn true
                            // clears it at about t=10 s. If another action sets it again at t=5 s,
                            // the first reset still clears it at t=10 s.
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    // Only BnException is caught here. Any other exception faults the task, and
                    // the continuation below still runs because ContinueWith is used without
                    // options.
                    Util.ShowMessage(ex.Message);
                }
            }));

            // The returned task is the continuation, so awaiting it waits for the tooltip clear
            // and the assign-room check. It completes even if the service call threw, because x is
            // never inspected.
            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
                // viewModel is dereferenced without a check here; if it is null, the continuation
                // throws and the returned task faults.
                var bda01Model = this.viewModel.UserControlModel as BDA01Model;
                if (null != bda01Model)
                {
                    var sm2Vm = bda01Model.ViewModel as BDA01ViewModel;
                    if (null != sm2Vm)
                    {
                        // The flag is read and reset in one pass, so one pending assign-room
                        // message produces one dialog.
                        if (Singleton.IsAssignRoom)
                        {
                            Singleton.IsAssignRoom = false;
                            Action action = () =>
                            {
                                sm2Vm.ShowAssignRoom(false);
                                MessageBoxWindow.ShowDialog(Singleton.AssignMessage, this.bda01Service);
                            };

                            // The board update and dialog are handed to Util.ExecUI, the helper
                            // ShowErrMsg uses for its property changes, instead of running inside
                            // the continuation.
                            Util.ExecUI(action);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 加钟安排服务
        /// </summary>
        public void AddServer(string itemId, string roomId, string cardId, string pushId, int num)
        {
            // Runs synchronously on the caller's thread, with no progress text, no exception
            // handling and no RunAsyn reset.
            this.model.AddServer(itemId, roomId, cardId, pushId, num, this.bda01Service);
        }

        /// <summary>
        /// 员工完成服务(等待状态静止一小段时间后调用该方法)
        /// </summary>
        public Task EndServer()
        {
            // Same pattern as StartServer, but the continuation only clears the tooltip and does
            // not check the assign-room flag.
            this.ShowErrMsg("员工步骤1完成服务...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.FinishedService(this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工离岗
        /// </summary>
        public Task AfkWork()
        {
            // Same background, RunAsyn and tooltip pattern as EndServer, calling model.AfkWork.
            this.ShowErrMsg("员工离岗...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.AfkWork(this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工请假
        /// </summary>
        public Task LeaveWork()
        {
            // Same pattern again, calling model.LeaveWork.
            this.ShowErrMsg("员工请假...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.LeaveWork(this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工返单(指定单位)
        /// </summary>
        public Task BackWork(string roundType)
        {
            // Passes roundType through to the model; the pattern and the returned continuation
            // match EndServer.
            this.ShowErrMsg("员工返单...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.BackWork(roundType, this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工返单(指定返单数量)
        /// </summary>
        public void BackWork(int rounds, string roundType)
        {
            // Unlike the overload above, this one returns nothing, so callers cannot await it.
            this.ShowErrMsg("员工返单...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.BackWork(rounds, roundType, this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (Exception ex)
                {
                    // This overload catches every Exception, so a failure here is reported through
                    // Util.ShowMessage instead of faulting the task.
                    Util.ShowMessage(ex.Message);
                }
            }));

            // The continuation is not returned, but it still clears the tooltip once the work
            // ends.
            task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工加班
        /// </summary>
        public Task WorkOverTime()
        {
            // Same pattern as EndServer, calling model.WorkOverTime.
            this.ShowErrMsg("员工加班...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.WorkOverTime(this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工结束加班
        /// </summary>
        public Task EndOverTime()
        {
            // Same pattern, calling model.EndOverTime.
            this.ShowErrMsg("员工结束加班...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.EndOverTime(this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工打点
        /// </summary>
        public Task PunchRecord()
        {
            // Same pattern, calling model.PunchRecord.
            this.ShowErrMsg("安排临时员工打点...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.PunchRecord(this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }
        /// <summary>
        /// Runs synchronously on the caller's thread, with no progress text and no exception
        /// handling.
        /// </summary>
        public void TempLeave()
        {
            this.model.StaffTempLeave(this.bda01Service);
        }

        /// <summary>
        /// 预结算
        /// </summary>
        public void PreSett()
        {
            // Synchronous like TempLeave, forwarding to model.StaffPreSett.
            this.model.StaffPreSett(this.bda01Service);
        }
        public void ChargeBack(List<string> orderIds)
        {
            // Passes the order id list through to the model unchanged and synchronously.
            this.model.StaffChargeBack(orderIds, this.bda01Service);
        }
        public void ChgLeftTime(int type, int times)
        {
            // The change is made only when the confirmation dialog returns OK; any other result
            // returns without setting the tooltip or starting a task.
            MessageBoxResult result = MsgBox.Show(1, _ChoujiangLocalizationInstance.sConfirm,
                _ChoujiangLocalizationInstance.sConfirmChangeTime9, true, "");
            if (MessageBoxResult.OK == result)
            {
                this.ShowErrMsg("调整时间...");

                Task task = Task.Factory.StartNew((() =>
                {
                    try
                    {
                        // This path does not touch Singleton.RunAsyn, and any Exception is caught
                        // and shown.
                        this.model.ChangeLeftTime(type, times, this.bda01Service);
                    }
                    catch (Exception ex)
                    {
                        Util.ShowMessage(ex.Message);
                    }
                }));

                task.ContinueWith(x =>
                {
                    this.ShowErrMsg(string.Empty);
                });
            }
        }

        public void ChangeRoom(string newRoomNo)
        {
            var title = _ChoujiangLocalizationInstance.sConfirm;
            // The confirmation text is formatted with the current RoomNo and the requested room.
            // It is read before the change, so the dialog shows the old room, then the new one.
            var hint = string.Format(_ChoujiangLocalizationInstance.sConfirmChgRoom1, this.model.RoomNo, newRoomNo);
            MessageBoxResult result = MsgBox.Show(1, title, hint, true, "");
            if (MessageBoxResult.OK == result)
            {
                this.ShowErrMsg("调整房号...");

                Task task = Task.Factory.StartNew((() =>
                {
                    try
                    {
                        // As in ChgLeftTime, this runs only after OK, catches every Exception, and
                        // returns nothing to await.
                        this.model.ChangeRoom(newRoomNo, this.bda01Service);
                    }
                    catch (Exception ex)
                    {
                        Util.ShowMessage(ex.Message);
                    }
                }));

                task.ContinueWith(x =>
                {
                    this.ShowErrMsg(string.Empty);
                });
            }
        }

        public Task ChgAssignType(string newTypeId)
        {
            // The assign-type change goes ahead only after the user confirms with OK.
            MessageBoxResult result = MsgBox.Show(1, _ChoujiangLocalizationInstance.sConfirm,
                _ChoujiangLocalizationInstance.sConfirmChangeAssignType, true, "");
            if (MessageBoxResult.OK == result)
            {
                this.ShowErrMsg("调整安排方式...");

                Task task = Task.Factory.StartNew((() =>
                {
                    try
                    {
                        this.model.ChangeAssignType(newTypeId, this.bda01Service);

                        if (true == Singleton.RunAsyn)
                        {
                            Task.Factory.StartNew(() =>
                            {
                                System.Threading.Thread.Sleep(10 * 1000);
                                Singleton.RunAsyn = false;
                            });
                        }
                    }
                    catch (BnException ex)
                    {
                        Util.ShowMessage(ex.Message);
                    }
                }));

                // When confirmed, callers get the continuation that clears the tooltip after the
                // model call and the RunAsyn check.
                return task.ContinueWith(x =>
                {
                    this.ShowErrMsg(string.Empty);
                });
            }
            // When not confirmed, an already completed task is returned, so callers can await the
            // result either way.
            return Task.CompletedTask;
        }

        /// <summary>
        /// 更换服务(同项目)
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <param name="itemId">项目ID</param>
        public Task ChangeServer(string orderId, string itemId)
        {
            // Same background pattern as EndServer, passing the order and item ids to
            // model.ChangeServer.
            this.ShowErrMsg("更换员工服务...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.ChangeServer(orderId, itemId, this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 修改钟号
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <param name="pushId">钟号</param>
        public Task ChgPushNo(string orderId, string pushId)
        {
            // Runs the model call in the background but has no RunAsyn reset, unlike most other
            // actions.
            this.ShowErrMsg("修改钟号...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.ChgPushNo(orderId, pushId, this.bda01Service);
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 取消员工打点
        /// </summary>
        /// <param name="staffId">员工ID</param>
        public Task CancelPunch(string staffId)
        {
            // Same pattern as EndServer, passing staffId to model.CancelPunch.
            this.ShowErrMsg("取消员工打点...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.CancelPunch(staffId, this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        /// <summary>
        /// 员工标记爽约
        /// </summary>
        public Task SetOverStatus(string staffId,int status)
        {
            // Passes staffId and the status value through to the model; the pattern matches
            // EndServer.
            this.ShowErrMsg("设置爽约标记...");
            Task task = Task.Factory.StartNew((() =>
            {
                try
                {
                    this.model.SetOverStatus(staffId,status,this.bda01Service);
                    if (true == Singleton.RunAsyn)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            System.Threading.Thread.Sleep(10 * 1000);
                            Singleton.RunAsyn = false;
                        });
                    }
                }
                catch (BnException ex)
                {
                    Util.ShowMessage(ex.Message);
                }
            }));

            return task.ContinueWith(x =>
            {
                this.ShowErrMsg(string.Empty);
            });
        }

        public void ShowErrMsg(string msg, bool isFlg = false)
        {
            // A null or empty message means clear. Only this instance's tooltip is cleared, and
            // model.staffInfo.Msg is left as it was.
            if (true == string.IsNullOrEmpty(msg))
            {
                Action action = () =>
                {
                    this.LeftTime_ToolTip = string.Empty;
                };

                // The tooltip is cleared through Util.ExecUI, while TimeDataErr below is set
                // directly on the calling thread.
                Util.ExecUI(action);

                // With isFlg, clearing also sets TimeDataErr to the same null or empty value, then
                // returns before the broadcast branch.
                if (true == isFlg)
                {
                    this.TimeDataErr = msg;
                }

                return;
            }

            if (null != this.model)
            {
                // The message is stored on the model right away on the calling thread; the tooltip
                // updates happen later inside the action.
                this.model.staffInfo.Msg = msg;
                Action action = () =>
                {
                    if (null != this._viewModel)
                    {
                        BDA01Model bda01Model = this._viewModel.UserControlModel as BDA01Model;
                        if (null != bda01Model)
                        {
                            var bdViewModel = bda01Model.ViewModel as BDA01ViewModel;
                            if (null != bdViewModel)
                            {
                                // Walks the board's staff-type groups, their child types, and
                                // their staff, and matches tiles by StaffId. This instance's own
                                // tooltip is set only if it appears in this tree.
                                foreach (var item in bdViewModel.SourceTypeStaffsInfo)
                                {
                                    foreach (var item2 in item.ChildJsTypes)
                                    {
                                        foreach (var sItem in item2.ChildStaffs)
                                        {
                                            if (
                                                sItem.model.staffInfo.StaffId
                                                ==
                                                this.model.staffInfo.StaffId
                                               )
                                            {
                                                sItem.LeftTime_ToolTip = msg;
                                                if (true == isFlg)
                                                {
                                                    sItem.TimeDataErr = msg;
                                                }
                                                // The break leaves only the innermost loop, so the
                                                // first match in each child type is updated; a staff
                                                // member shown under several types gets the message
                                                // in each.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                };

                // TimeDataErr on this instance is set immediately; tree matches get it inside the
                // action, only when isFlg is true.
                if (true == isFlg)
                {
                    this.TimeDataErr = msg;
                }

                // The tree walk is handed to Util.ExecUI; nothing in this method waits for it to
                // finish.
                Util.ExecUI(action);
            }
        }

        private void RefreshRightMouseFunc()
        {
        }
    }
}
