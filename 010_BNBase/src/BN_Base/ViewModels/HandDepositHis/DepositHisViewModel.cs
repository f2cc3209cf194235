/*
 * Backs a view for browsing hand deposit records and revoking them. On construction it resolves
 * IBNBaseService from the container, sets the date range to today, and starts three independent
 * background tasks that load the payment methods, the operation codes and the first search result.
 * The operator command opens a staff dialog, stores the chosen staff number and name, and picks
 * the operation code whose vals matches that operator's configured type. Submit records a job
 * entry, then walks SourceDepositList, revokes each record through the service and, for some codes
 * or when IsOnLiveChecked is off, posts a follow-up transaction.
 */
using BN_Base.Commands;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.Model;
using BN_Base.Views;
using BN_Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace BN_Base.ViewModels.HandDepositHis
{
    public class DepositHisViewModel : BaseViewModel
    {
        /// <summary>
        /// Replaced as a whole by OnClickSearch after each query; OnClickSubmit tries to revoke
        /// every record it holds.
        /// </summary>
        private ObservableCollection<HandDepositHisModel> source_deposit_list;
        /// <summary>
        /// k段存入记录
        /// </summary>
        public ObservableCollection<HandDepositHisModel> SourceDepositList
        {
            get => source_deposit_list;
            set
            {
                source_deposit_list = value;
                OnPropertyChanged(nameof(SourceDepositList));
            }
        }

        private ObservableCollection<KfDepositPayModel> source_pay_method;

        public ObservableCollection<KfDepositPayModel> SourcePayMethod
        {
            get => source_pay_method;
            set
            {
                source_pay_method = value;
                OnPropertyChanged(nameof(SourcePayMethod));
            }
        }

        /// <summary>
        /// Set in OnLoadedView to the first payment method whose payType is 1; no other code in
        /// this class reads it.
        /// </summary>
        private KfDepositPayModel select_payway;

        public KfDepositPayModel SelectPayway
        {
            get => select_payway;
            set
            {
                select_payway = value;
                OnPropertyChanged(nameof(SelectPayway));
            }
        }

        /// <summary>
        /// Filled only when the operation code query returns rows; otherwise it stays null, which
        /// OnSelectOperator checks before matching.
        /// </summary>
        private ObservableCollection<SysInfoCodeModel> source_oper_code;

        public ObservableCollection<SysInfoCodeModel> SourceOperCode
        {
            get => source_oper_code;
            set
            {
                source_oper_code = value;
                OnPropertyChanged(nameof(SourceOperCode));
            }
        }

        /// <summary>
        /// Chosen by OnSelectOperator from SourceOperCode; OnClickSubmit requires it and sends its
        /// code with the job entry and each revoke, and uses the code to pick the follow-up step.
        /// </summary>
        private SysInfoCodeModel select_oper_code;

        public SysInfoCodeModel SelectOperCode
        {
            get => select_oper_code;
            set
            {
                select_oper_code = value;
                OnPropertyChanged(nameof(SelectOperCode));
            }
        }

        /// <summary>
        /// Staff number from the operator dialog; it is also the dialog's starting value and is
        /// sent with each job entry and revoke.
        /// </summary>
        private string oper_id;

        public string OperId
        {
            get => oper_id;
            set
            {
                oper_id = value;
                OnPropertyChanged(nameof(OperId));
            }
        }

        private string operator_name;

        public string OperatorName
        {
            get => operator_name;
            set
            {
                operator_name = value;
                OnPropertyChanged(nameof(OperatorName));
            }
        }

        private string cardNo;

        public string CardNo
        {
            get => cardNo;
            set
            {
                cardNo = value;
                OnPropertyChanged(nameof(CardNo));
            }
        }

        private string depoNo;

        public string DepoNo
        {
            get => depoNo;
            set
            {
                depoNo = value;
                OnPropertyChanged(nameof(DepoNo));
            }
        }

        /// <summary>
        /// Held as yyyy-MM-dd text and passed unchanged to HandDepositHisResList.
        /// </summary>
        private string startDate;

        public string StartDate
        {
            get => startDate;
            set
            {
                startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }

        private string endDate;

        public string EndDate
        {
            get => endDate;
            set
            {
                endDate = value;
                OnPropertyChanged(nameof(EndDate));
            }
        }

        /// <summary>
        /// Starts true. When false, each successful revoke is followed by DepositHistoryTransfer;
        /// OnClickSubmit reads this backing field directly.
        /// </summary>
        private bool isOnLiveChecked = true;

        public bool IsOnLiveChecked
        {
            get => isOnLiveChecked;
            set
            {
                isOnLiveChecked = value;
                OnPropertyChanged(nameof(IsOnLiveChecked));
            }
        }

        /// <summary>
        /// Cleared at the start of each submit, then collects revoke failure messages, each
        /// followed by a carriage return, and transfer errors.
        /// </summary>
        private string payInfo;

        public string PayInfo
        {
            get => payInfo;
            set
            {
                payInfo = value;
                OnPropertyChanged(nameof(PayInfo));
            }
        }

        private HandDepositHisView v_view;

        public HandDepositHisView HostView
        {
            get => v_view;
            set
            {
                v_view = value;
                OnPropertyChanged(nameof(HostView));
            }
        }



        /// <summary>
        /// Resolved at the start of OnLoadedView, before any background task that uses it is
        /// started.
        /// </summary>
        private IBNBaseService v_bnService;

        private IBNBaseService bnService
        {
            get { return v_bnService; }
            set
            {
                v_bnService = value;
            }
        }

        public DelegateCommand OnSelectOperatorCommand { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; set; }

        public DelegateCommand OnClickSearchCommand { get; set; }

        public DepositHisViewModel(HandDepositHisView view)
        {
            this.HostView = view;
            this.OnSelectOperatorCommand = new DelegateCommand(this.OnSelectOperator);
            this.OnClickSubmitCommand = new DelegateCommand(this.OnClickSubmit);
            // Search runs on a thread pool task, so the blocking waits inside OnClickSearch stay
            // off the caller's thread.
            this.OnClickSearchCommand = new DelegateCommand(d => Task.Factory.StartNew(this.OnClickSearch));
            // Comes after HostView is set, because the load tasks show snackbar messages through
            // it.
            OnLoadedView();
        }

        private void OnLoadedView()
        {
            bnService = Ioc.Container.Instance.Resolve<IBNBaseService>();
            // The first search is therefore made with today as both start and end.
            StartDate = DateTime.Now.ToString("yyyy-MM-dd");
            EndDate = DateTime.Now.ToString("yyyy-MM-dd");
            // 获取存款方式
            Task.Factory.StartNew(() =>
            {
                // The three tasks in this method start without waiting on each other, so any of
                // them may finish first.
                List<KfDepositPayModel> sourcePayMethod = new List<KfDepositPayModel>();
                List<KfDepositPayModel> temps = this.bnService.GetKfPaymentMethods(null);
                if (temps != null && temps.Count > 0)
                {
                    temps.ForEach(r =>
                    {
                        sourcePayMethod.Add(r);
                    });
                }
                this.SourcePayMethod = new ObservableCollection<KfDepositPayModel>(sourcePayMethod);
                // First throws when the list is empty or no method has payType 1, ending this task
                // before SelectPayway is set.
                this.SelectPayway = (from p in this.SourcePayMethod where p.payType == 1 select p).First();
            });
            // 获取操作类型
            Task.Factory.StartNew(() =>
            {
                var OperCode = "115";
                var OperParentId = "s10041";
                List<SysInfoCodeModel> source_oper_code = new List<SysInfoCodeModel>();
                List<SysInfoCodeModel> tempList = this.bnService.GetSysCode(new { parentId = OperParentId, code = OperCode });
                if (tempList != null && tempList.Count > 0)
                {
                    tempList.ForEach(r =>
                    {
                        source_oper_code.Add(r);
                    });
                    this.SourceOperCode = new ObservableCollection<SysInfoCodeModel>(source_oper_code);
                }
            });
            // 获取列表数据
            Task.Factory.StartNew(this.OnClickSearch);
        }

        private void OnSelectOperator(object d)
        {
            // The dialog is shown synchronously inside HandDepositSelectOperId, so the returned
            // task is already complete and the continuation follows right after it closes.
            var t = this.HandDepositSelectOperId();
            t.ContinueWith(task =>
            {
                string opeID = task.Result;
                // A cancelled dialog yields null, which leaves OperId, OperatorName and
                // SelectOperCode as they were.
                if (!string.IsNullOrWhiteSpace(opeID))
                {
                    this.OperId = opeID;
                    var tmpName = this.bnService.GetStaffInfoByStaffNoFromSWCTempStaff(opeID)?.staffName;
                    // The name is replaced only when the lookup returns one, so an empty lookup
                    // keeps the previous name beside the new number.
                    if (!string.IsNullOrWhiteSpace(tmpName))
                    {
                        this.OperatorName = tmpName;
                    }
                    // Takes vals of the first OperatorType row for this staff number; that text
                    // must equal vals of one entry in SourceOperCode.
                    var operContext = this.bnService.GetSysCode(new { code = "OperatorType", modelId = opeID })?.FirstOrDefault()?.vals;
                    if (operContext == null) ShowErrMsg("操作员类型未设置！");
                    // When SourceOperCode never loaded, no match is tried and no message is shown.
                    if (operContext != null && this.SourceOperCode != null)
                    {
                        if (this.SourceOperCode.Any(x => x.vals == operContext))
                        {
                            this.SelectOperCode = this.SourceOperCode.First(x => x.vals == operContext);
                        }
                        else
                        {
                            ShowErrMsg("操作类型匹配出错！");
                        }
                    }
                }
            });
        }

        private void OnClickSearch()
        {
            var source_deposit_list = new List<HandDepositHisModel>();
            // The service returns a task; both continuations below are waited on, so this method
            // blocks its thread until the result has been checked and copied.
            var t = this.bnService.HandDepositHisResList(this.DepoNo, this.CardNo, this.StartDate, this.EndDate);
            var hasData = true;
            t.ContinueWith(task =>
            {
                // A null result, a null list or an empty list all count as no data, which leaves
                // the new collection empty.
                if (task.Result?.list == null || task.Result.list.Count == 0)
                {
                    hasData = false;
                }
            }).Wait();
            if (hasData)
            {
                t.ContinueWith(task =>
                {
                    task.Result.list.ForEach(r =>
                    {
                        // Copies each row field by field and keeps the raw row in source; Status
                        // becomes 有效 for "1" and 已撤销 for any other value, such as "0" or null.
                        source_deposit_list.Add(new HandDepositHisModel
                        {
                            depoNo = r.depoNo,
                            cardNo = r.cardNo,
                            depoDate = r.depoDate,
                            machineNo = r.machineNo,
                            UserId = r.UserId,
                            Name = r.Name,
                            Surplus = r.Surplus,
                            CashPledge = r.CashPledge,
                            NotBackAmount = r.NotBackAmount,
                            CouponAmount = r.CouponAmount,
                            AmountTotal = r.AmountTotal,
                            depoAmount = r.depoAmount,
                            errAmount = r.errAmount,
                            CashBGAmount = r.CashBGAmount,
                            CouponBGAmount = r.CouponBGAmount,
                            Details = r.Details,
                            depoCoin = r.depoCoin,
                            Status = r.Status == "1" ? "有效" : "已撤销",
                            PayList = r.PayList,
                            source = r
                        });
                    });
                }).Wait();
            }
            // Shown whether or not rows were found.
            ShowErrMsg("存款历史请求处理完成");
            // The collection is replaced rather than cleared, so an empty result also replaces the
            // earlier rows.
            this.SourceDepositList = new ObservableCollection<HandDepositHisModel>(source_deposit_list);
        }

        private async void OnClickSubmit(object d)
        {
            if (this.SelectOperCode == null)
            {
                ShowErrMsg("请选择操作类型！");
                return;
            }
            // The job entry is recorded first; when InsertJobInfo returns false the method ends
            // without a message.
            if (this.bnService.InsertJobInfo("89", SelectOperCode.code, OperId, "BNQTSWYDL"))
            {
                // 验证场次
                var regex = new System.Text.RegularExpressions.Regex(@"^([1-9][0-9]*|0)\.([0-9]{2})$");
                this.PayInfo = "";
                // With bnDanger at "1", every listed record must share one depoDate; two different
                // dates end the submit before any revoke is sent.
                if (this.bnService.GetSystemSetting("bnDanger") == "1")
                {
                    if (SourceDepositList.Select(x => x.depoDate).Distinct().Count() != 1)
                    {
                        ShowErrMsg("同一场次发生纠纷, 暂停撤销，请联系管理员处理！");
                        return;
                    }
                }
                // Each revoke is awaited before the next record starts; a failed revoke adds its
                // message to PayInfo and the loop goes on.
                for (var index = 0; index < SourceDepositList.Count; index++)
                {
                    var entity = SourceDepositList[index];
                    if (entity != null)
                    {
                        if (this.SelectOperCode == null)
                        {
                            ShowErrMsg("请选择操作类型！");
                        }
                        // 限额提示
                        if (SelectOperCode.code != "124")
                        {
                            // For any code except 124, the amount text must be digits with exactly
                            // two decimals and no leading zero: 12.50 and 0.05 match, 12.5 and
                            // 012.50 do not. A mismatch shows a message and processing goes on.
                            var matchResult = regex.IsMatch(entity.depoAmount.ToString());
                            if (!matchResult)
                                ShowErrMsg("请确账金额方式不正确，使用代兑人存款再次确认为错误信息为：" + entity.depoNo);
                            // Both dates go through yyyyMMdd, so depoDate must be eight digits;
                            // other text throws here. A deposit made ten days before today gives
                            // dateRange.Days of 10.
                            int rightNow = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                            int depoDate = int.Parse(entity.depoDate);
                            var dateRange = (TimeSpan)(DateTime.ParseExact(rightNow.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) - DateTime.ParseExact(depoDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
                            // The first vals of code spA_GetEGDeposit is the day limit, and
                            // without such a row the age check is skipped. With a limit of 7, a
                            // ten-day-old deposit exceeds it and needs confirmation; answering No
                            // skips that record.
                            List<string> spHGperiodList = (this.bnService.GetSysCode(new { code = "spA_GetEGDeposit" }) ?? new List<SysInfoCodeModel>()).Select(x => x.vals).ToList();
                            if (spHGperiodList.Count > 0)
                            {
                                if (dateRange.Days > decimal.Parse(spHGperiodList[0]))
                                    if (!this.SecondConfirmUpperHg(entity.machineNo, entity.depoNo))
                                        continue;
                            }
                        }
                        // Sends the PayList of the raw row kept in source, along with the current
                        // operation code and operator.
                        var rr = await this.bnService.RevokeHandDeposit(
                            entity.cardNo, entity.UserId, entity.depoNo,
                            entity.depoAmount, entity.source.PayList,
                            SelectOperCode.code, entity.depoCoin,
                            OperId, entity.machineNo
                        );
                        if (rr.success)
                        {
                            // 入库
                            if (!isOnLiveChecked)//离线转在线
                            {
                                // The history transfer must succeed before the follow-up
                                // transaction is posted; otherwise an error naming that depoNo is
                                // added to PayInfo.
                                if (bnService.DepositHistoryTransfer(SelectOperCode.code, entity.cardNo, entity.depoNo))
                                    InsertKfDepositHistory(entity.cardNo, entity.machineNo, entity.depoNo);
                                else PayInfo += "离线转在线出错：" + entity.depoNo;
                            }
                            else if ((SelectOperCode.code == "1241") || (SelectOperCode.code == "125") || (bnService.IsDepositOffLine() && (SelectOperCode.code == "129")))
                            {
                                // With IsOnLiveChecked true, only codes 1241 and 125, or 129 while
                                // IsDepositOffLine returns true, post the follow-up transaction;
                                // other codes stop after the revoke.
                                InsertKfDepositHistory(entity.cardNo, entity.machineNo, entity.depoNo);
                            }
                        }
                        else PayInfo += rr.message + "\r";
                    }
                }
                // Shown after the loop however many records failed; the details are in PayInfo.
                ShowErrMsg("操作完成");
            }
        }
        private void ShowErrMsg(string msg)
        {
            // Errors and successes alike go to the host view's snackbar; with no host view, null
            // is passed as the target.
            SnackbarTools.ShowTip(msg, this.HostView?.handDepositSnackBar);
        }
        /// <summary>
        /// 选择操作员 (员工查询), 返回工号
        /// </summary>
        private Task<string> HandDepositSelectOperId()
        {
            // The current OperId is handed to the dialog as its starting value.
            var staffView = new StaffSearchView("选择操作员", this.OperId);
            // Returns staffNo only when the dialog closes with true; any other result gives null.
            return Task.FromResult(staffView.ShowDialog() == true ? staffView.staffNo : null);
        }
        /// <summary>
        /// 超过期限的存款: 再次确认
        /// </summary>
        private bool SecondConfirmUpperHg(string machineNo, string depoNo)
        {
            // Modal Yes/No box; only Yes returns true and lets the caller revoke the deposit that
            // is past the limit.
            return MessageBox.Show("存款 " + depoNo + " (机台 " + machineNo + ") 已超过期限，确认撤销？", "存款", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
        private static string SqlText(string value)
        {
            // Doubles each single quote for a SQL text literal and passes null through, so it's
            // becomes it''s.
            return value == null ? null : value.Replace("'", "''");
        }
        private void InsertKfDepositHistory(string cardNo, string machineNo, string depNo)
        {
            LogHelper.Info("开始更新余额表");
            // The service call runs on a background task and this method returns at once, so the
            // submit loop does not wait for it.
            Task.Factory.StartNew(() =>
            {
                // 结算库在服务端: 删除该手牌在该机台未结的交易 (GAMEID 106 / 0), 再记一笔
                this.bnService.AddKfTransaction(new { gameId = 106, depoNo = depNo, type = 24, payment = 0, isCancel = 0, cardNo, machineNo });
            }).ContinueWith(t =>
            {
                // A fault in AddKfTransaction is logged with its inner exception and shown to the
                // user; otherwise success is logged and shown.
                if (t.Exception != null)
                {
                    LogHelper.Error("更新余额表失败", t.Exception.InnerException);
                    ShowErrMsg(t.Exception.InnerException.Message);
                    return;
                }
                LogHelper.Info("开始更新余额表成功");
                ShowErrMsg("修改状态成功");
            });
        }
    }
}
