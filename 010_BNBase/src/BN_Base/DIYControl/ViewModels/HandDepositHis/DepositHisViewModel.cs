using BN_Base.Commands;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.Model;
using BN_Base.Views;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace BN_Base.ViewModels.HandDepositHis
{
    public class DepositHisViewModel : BaseViewModel
    {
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

        public DepositHisViewModel(HandDepositHisView view)
        {
            this.HostView = view;
            this.OnSelectOperatorCommand = new DelegateCommand(this.OnSelectOperator);
            this.OnClickSubmitCommand = new DelegateCommand(this.OnClickSubmit);
            OnLoadedView();
        }

        private void OnLoadedView()
        {
            bnService = JIoc.Resolve<IBNBaseService>();
            Task.Factory.StartNew(() =>
            {
                StartDate = DateTime.Now.ToString("yyyy-MM-dd");
                EndDate = DateTime.Now.ToString("yyyy-MM-dd");
            });
            // 获取存款方式
            Task.Factory.StartNew(() =>
            {
                List<KfDepositPayModel> sourcePayMethod = new List<KfDepositPayModel>();
                List<KfDepositPayModel> temps = JDbHelper.JSqliteHelper.GetListKfDepositPayModel("SELECT ID,CHANGE_TYPE, CD_NAME FROM KF_DEPOSIT_PAY");
                if (temps != null && temps.Count > 0)
                {
                    temps.ForEach(r =>
                    {
                        sourcePayMethod.Add(r);
                    });
                }
                this.SourcePayMethod = new ObservableCollection<KfDepositPayModel>(sourcePayMethod);
                this.SelectPayway = (from p in this.SourcePayMethod where p.Id == 1 select p).First();
            });
            // 获取操作类型
            Task.Factory.StartNew(() =>
            {
                var OperCode = "115";
                var OperParentId = "s10041";
                List<SysInfoCodeModel> source_oper_code = new List<SysInfoCodeModel>();
                List<SysInfoCodeModel> tempList = JDbHelper.JSqliteHelper.GetSysInfoCodeListByParentIdAndCode(OperParentId, OperCode);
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
            var t = this.bnService.HandDepositSelectOperId();
            t.ContinueWith(task =>
            {
                string opeID = task.Result;
                if (!string.IsNullOrWhiteSpace(opeID))
                {
                    this.bnService.LoadMainResource(opeID);
                    this.OperId = opeID;
                    var tmpName = this.bnService.DBTableData["RY"].Where(x => x["operatorId"] == opeID).Select(x => x["employeName"]).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(tmpName))
                    {
                        this.OperatorName = tmpName;
                    }
                    var operContext = JDbHelper.JSqliteHelper.GetSysInfoCodeModeContextlByModelId("OperatorType", opeID);
                    if (operContext == null) ShowErrMsg("操作员类型未设置！");
                    if (operContext != null && this.SourceOperCode != null)
                    {
                        if (this.SourceOperCode.Any(x => x.NAME == operContext))
                        {
                            this.SelectOperCode = this.SourceOperCode.First(x => x.NAME == operContext);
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
            var t = this.bnService.HandDepositHisResList(this.DepoNo, this.CardNo, this.StartDate, this.EndDate);
            var hasData = true;
            t.ContinueWith(task =>
            {
                if (task.Result == null || task.Result.data.items.Length == 0)
                {
                    hasData = false;
                }
            }).Wait();
            if (hasData)
            {
                t.ContinueWith(task =>
                {
                    task.Result.data.items.ToList().ForEach(r =>
                    {
                        source_deposit_list.Add(new HandDepositHisModel
                        {
                            depoNo = r.depoNo,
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
                            PayList = r.details[0].paBGDetailsList,
                            source = r
                        });
                    });
                }).Wait();
            }
            Ioc.Default.GetInstance<ISnackbarMessageQueue>().Enqueue(JB.Daltelor.GetTranslation("存款历史请求处理完成"));
            this.SourceDepositList = new ObservableCollection<HandDepositHisModel>(source_deposit_list);
        }

        private async void OnClickSubmit(object d)
        {
            if (this.SelectOperCode == null)
            {
                ShowErrMsg("请选择操作类型！");
                return;
            }
            if (this.bnService.InsertJobInfo("89", SelectOperCode.CODE, OperId, "BNQTSWYDL"))
            {
                // 验证场次
                var regex = new System.Text.RegularExpressions.Regex(@"^([1-9][0-9]*|0)\.([0-9]{2})$");
                this.PayInfo = "";
                if (this.bnService.bnDanger)
                {
                    if (SourceDepositList.Select(x => x.depoDate).Distinct().Count() != 1)
                    {
                        ShowErrMsg("同一场次发生纠纷, 暂停撤销，请联系管理员处理！");
                    }
                }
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
                        if (SelectOperCode.CODE != "124")
                        {
                            var matchResult = regex.IsMatch(entity.depoAmount.ToString());
                            if (!matchResult)
                                ShowErrMsg("请确账金额方式不正确，使用代兑人存款再次确认为错误信息为：" + entity.depoNo);
                            int rightNow = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                            int depoDate = int.Parse(entity.depoDate);
                            var dateRange = (TimeSpan)(DateTime.ParseExact(rightNow.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) - DateTime.ParseExact(depoDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
                            List<string> spHGperiodList = JDbHelper.JSqliteHelper.GetSpGlobalNoHGperiodList("spA_GetEGDeposit");
                            if (spHGperiodList.Count > 0)
                            {
                                if (dateRange.Days > decimal.Parse(spHGperiodList[0]))
                                    if (!this.bnService.SecondConfirmUpperHg(entity.machineNo, ref Global.G_OUT, entity.cardNo))
                                        continue;
                            }
                        }
                        var rr = await new BN_Index.WebAPIs.WbApiBNEntry().APIXS003ExecHand(
                            entity.cardNo, entity.UserId, entity.depoNo,
                            entity.depoAmount, entity.source.depositHis.payList,
                            SelectOperCode.CODE, entity.depoCoin,
                            OperId, entity.machineNo
                        );
                        if (rr.success)
                        {
                            // 入库
                            if (!isOnLiveChecked)//离线转在线
                            {
                                if (bnService.DepositHistoryTransfer(SelectOperCode.CODE, entity.cardNo, entity.depoNo))
                                    InsertKfDepositHistory(entity.cardNo, entity.machineNo, entity.depoNo);
                                else PayInfo += "离线转在线出错：" + entity.depoNo;
                            }
                            else if ((SelectOperCode.CODE == "1241") || (SelectOperCode.CODE == "125") || (bnService.IsDepositOffLine() && (SelectOperCode.CODE == "129")))
                            {
                                InsertKfDepositHistory(entity.cardNo, entity.machineNo, entity.depoNo);
                            }
                        }
                        else PayInfo += rr.message + "\r";
                    }
                }
                Ioc.Default.GetInstance<ISnackbarMessageQueue>().Enqueue(JB.Daltelor.GetTranslation("操作完成"));
            }
        }
        private void ShowErrMsg(string msg)
        {
            TipBarPopUtil.PopupSmallMsg("存款", msg, 3);
        }
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        private void InsertKfDepositHistory(string cardNo, string machineNo, string depNo)
        {
            this.bnService.Initialize(true);
            this.bnService.LogPrint("开始更新余额表", ref Global.G_OUT);
            Task.Factory.StartNew(() =>
            {
                if (new SqlServerHelper(SqlServerHelper.SETTLEMENT_SFFIX).ExistsSQLServer(string.Format("SELECT depoCoin FROM KF_DEPOSIT_HISTORY WHERE depoNo ='{0}' ", SqlText(depNo))))
                {
                    if (new SqlServerHelper(SqlServerHelper.SETTLEMENT_SFFIX).ExistsSQLServer(string.Format("SELECT 1 FROM KF_TRANSACTION WHERE USER_ID=(SELECT USER_ID FROM KF_CARD  WHERE CARD_NO='{0}')  AND INOUT=2 AND GAMEID=106 AND PAYMENT=0 AND ISCANCEL=0 AND MACHINENO='{1}'", SqlText(cardNo), SqlText(machineNo))))
                    {
                        new SqlServerHelper(SqlServerHelper.SETTLEMENT_SFFIX).ExecuteNonQuery(string.Format("DELETE FROM KF_TRANSACTION WHERE USER_ID=(SELECT USER_ID FROM KF_CARD  WHERE CARD_NO='{0}')  AND INOUT=2 AND GAMEID=106 AND PAYMENT=0 AND ISCANCEL=0 AND MACHINENO='{1}'", SqlText(cardNo), SqlText(machineNo)));
                    }
                    if (new SqlServerHelper(SqlServerHelper.SETTLEMENT_SFFIX).ExistsSQLServer(string.Format("SELECT 1 FROM KF_TRANSACTION WHERE USER_ID=(SELECT USER_ID FROM KF_CARD  WHERE CARD_NO='{0}')  AND INOUT=2 AND GAMEID=0 AND PAYMENT=0 AND ISCANCEL=0 AND MACHINENO='{1}'", SqlText(cardNo), SqlText(machineNo))))
                    {
                        new SqlServerHelper(SqlServerHelper.SETTLEMENT_SFFIX).ExecuteNonQuery(
                            string.Format("DELETE FROM KF_TRANSACTION WHERE USER_ID=(SELECT USER_ID FROM KF_CARD  WHERE CARD_NO='{0}')  AND INOUT=2 AND GAMEID=0 AND PAYMENT=0 AND ISCANCEL=0 AND MACHINENO='{1}'", SqlText(cardNo), SqlText(machineNo)));

                    }
                }
                this.bnService.AddKfTransaction(106, depNo, 24, 0, 0);
            }).ContinueWith(t =>
            {
                this.bnService.LogPrint("开始更新余额表成功", ref Global.G_OUT);
                Ioc.Default.GetInstance<ISnackbarMessageQueue>().Enqueue(JB.Daltelor.GetTranslation("修改状态成功"));
            });
        }
    }
}
