using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DealStaffAndRoom;
using BEA01.Views;
using BEA01.Views.CreditReturn;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Utils.Helpers;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 结账界面的提示、忙碌遮罩与界面线程
    /// </summary>
    public partial class BillOperatorViewModel
    {
        /// <summary>
        /// 界面线程
        /// </summary>
        public Dispatcher Dispatcher => Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;

        /// <summary>
        /// 结算成功后 (结账窗口由房间结算打开时关闭它)
        /// </summary>
        public Action PaidCommand { get; set; } = () => { };

        /// <summary>
        /// 是否检查锁定的优惠 (锁定的优惠不能删除)
        /// </summary>
        public bool IsCheckLockDisc { get; set; } = true;

        /// <summary>
        /// 当前点选的单项
        /// </summary>
        public ItemDetailViewModel CurrentClickSelectItemVM { get; set; }

        /// <summary>
        /// 单项变更后重新读取账单
        /// </summary>
        public Task HandleBillItemsChangedDebounced()
        {
            var bill = this.SourceHandBill != null && this.SourceHandBill.Count > 0 ? this.SourceHandBill[0] : null;
            return bill == null ? Task.FromResult(0) : Task.Run(() => this.UpdateBillItemDetail(bill.CardNoShow, bill.CardId, bill.RoomUidShow));
        }

        /// <summary>
        /// 选择支付方式 (参数为 PaymethodViewModel)
        /// </summary>
        public DelegateCommand OnAddPayCommand => new DelegateCommand(o => this.AddPay(o as PaymethodViewModel));

        /// <summary>
        /// 支付方式 (GetPaymentMethods)
        /// </summary>
        public void LoadPayMethods()
        {
            try
            {
                List<PayMethodModel> methods = this.bea01Service.GetPaymentMethods(new { }) ?? new List<PayMethodModel>();
                this.SourcePayMethod = new ObservableCollection<PaymethodViewModel>(methods.Select(m => new PaymethodViewModel(this, m)));
            }
            catch (BnException ex)
            {
                this.ShowErrMsg(ex.Message);
            }
            this.SourcePay = this.SourcePay ?? new ObservableCollection<PayViewModel>();
            this.SourceDisc = this.SourceDisc ?? new ObservableCollection<DiscViewModel>();
        }

        /// <summary>
        /// 未付金额: 账单未付减去已加入的支付
        /// </summary>
        public double UnpaidAmount => (this.TotalInfo?.noPayAmount ?? 0) - (this.SourcePay?.Sum(p => p.Total) ?? 0);

        /// <summary>
        /// 加入一笔支付: 会员卡方式打开会员卡支付, 其他方式输入金额 (收款多于未付时多出的为找零)
        /// </summary>
        public void AddPay(PaymethodViewModel method)
        {
            if (method == null || this.SourceHandBill == null || this.SourceHandBill.Count == 0)
            {
                this.ShowErrMsg("请先查询手牌!");
                return;
            }
            PayMethodModel m = method.paymethodModel;
            double unpaid = this.UnpaidAmount;
            if (m.isCardValid == "1")
            {
                var req = new Dictionary<string, object> { { "cardNo", this.SourceHandBill[0].CardNoShow }, { "unpaidAmount", unpaid } };
                this.VipPayDlg = new VIPCardPayView(m, req, this) { Owner = Window.GetWindow(this.operatorView) };
                this.VipPayDlg.ShowDialog();
                this.VipPayDlg = null;
                return;
            }
            var input = new InputPayAmountView(m, unpaid) { Owner = Window.GetWindow(this.operatorView) };
            input.cbInputMoney = money =>
            {
                this.AddPay(m, double.Parse(money), unpaid);
                input.Close();
            };
            input.ShowDialog();
        }

        /// <summary>
        /// 加入一笔支付: 支付金额不多于未付, 收款 (amount) 为输入的金额
        /// </summary>
        public PayViewModel AddPay(PayMethodModel m, double received, double unpaid)
        {
            var pay = new PayViewModel(this, new PayModel
            {
                payType = m.payType,
                payName = m.name,
                typeName = m.type,
                payAmount = Math.Min(received, unpaid),
                amount = received.ToString()
            });
            this.operatorView.EventAggregator.GetEvent<PaymentChangedChangedEventHandler>().Publish(new PaymentChangedEventModel { IsAdd = true, PayModel = pay });
            return pay;
        }

        /// <summary>
        /// 离场前处理在钟的技师与房间 (DealStaffAndRoomView)
        /// </summary>
        public void OnDealStaffAndRoom()
        {
            if (this.SourceHandBill == null || this.SourceHandBill.Count == 0)
            {
                this.ShowErrMsg("请先查询手牌!");
                return;
            }
            List<string> cardList = this.SourceHandBill.Select(h => h.CardNoShow).ToList();
            List<string> cardUidList = this.SourceHandBill.Select(h => h.HandUid).Where(u => u != null).ToList();
            List<DealJSStaffModel> staffList;
            List<DealRoomModel> roomList;
            if (this.getOnServerList(cardList, cardUidList, new List<string>(), out staffList, out roomList))
            {
                new DealStaffAndRoomView(staffList, roomList, cardList, cardUidList, new List<string>()) { Owner = Window.GetWindow(this.operatorView) }.ShowDialog();
            }
        }

        /// <summary>
        /// 会员卡区
        /// </summary>
        public FrameworkElement _newCardView { get; } = new System.Windows.Controls.ContentControl { DataContext = new NewCardViewModel() };

        /// <summary>
        /// 储值区
        /// </summary>
        public RechargeAreaViewModel _recharge { get; } = new RechargeAreaViewModel();

        /// <summary>
        /// 界面所在的层 (0 账单)
        /// </summary>
        public int HierarchicalSwitch { get; set; }

        /// <summary>
        /// 强制注销: 清空当前账单
        /// </summary>
        public void forceCanceloperator()
        {
            this.CleanUIData();
        }

        /// <summary>
        /// 在忙碌遮罩下于后台执行
        /// </summary>
        public Task CallProgressDlg(Action action, string msg = null)
        {
            this.Dispatcher.Invoke(UIHelper.ShowLoading);
            return Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    BN_Utils.LogHelper.Error(msg ?? "结账", ex);
                    this.Dispatcher.Invoke(() => this.ShowErrMsg(ex.Message));
                }
                finally
                {
                    this.Dispatcher.Invoke(UIHelper.CloseLoading);
                }
            });
        }

        /// <summary>
        /// 提示框
        /// </summary>
        public void CallTipMsgDlg(string msg, MsgBoxButtonType button, MsgBoxImageType image)
        {
            this.Dispatcher.Invoke(() => MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, image == MsgBoxImageType.Error ? "错误" : "提示",
                button == MsgBoxButtonType.OkCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK));
        }
    }

    /// <summary>
    /// 锁定优惠的代码
    /// </summary>
    public static class OperationConstant
    {
        /// <summary>
        /// 这些优惠类型锁定后不能删除 (App.config appSettings "BEA01_LockedDiscCodes", 逗号分隔)
        /// </summary>
        public static readonly List<string> LockedDiscFlagCode = new List<string>(
            (System.Configuration.ConfigurationManager.AppSettings["BEA01_LockedDiscCodes"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
    }

    public enum MsgBoxButtonType
    {
        Ok,
        OkCancel
    }

    public enum MsgBoxImageType
    {
        Information,
        Error
    }
}
