/*
 * Payment part of the card-sale view model. It opens the payment method window, records cash
 * amounts in the pay summary, and for a non-cash line sends the sale request through a scan-code
 * or waiting dialog, then prints a receipt. InitPay must run before the commands are used, because
 * it creates them and hooks the total recalculation to SelectedRcgModel changes. The method groups
 * are recomputed from SourcePayMethod on every read, by type number. A cash-only sale passes
 * PaySale without a dialog, and an unpaid non-cash line is dropped from the summary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Utils;
using MemberCtrl.APIRepository;
using MemberCtrl.Dto;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.Models;
using MemberCtrl.Utils;
using MemberCtrl.Views;
using MemberCtrl.Views.Pop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 售卡的收款: 支付方式窗口, 现金输入金额, 扫码/刷卡收款, 小票
    /// </summary>
    public partial class MemberSaleViewModel
    {
        public string CASH => "现金";
        public string CASH_WX => "微信";
        public string CASH_ZFB => "支付宝";

        /// <summary>
        /// 选中的支付方式
        /// </summary>
        public string PayWay { get; set; }

        /// <summary>
        /// 支付方式窗口
        /// </summary>
        public Window oWindow { get; private set; }

        /// <summary>
        /// Each group is a new filtered copy, so changes to SourcePayMethod appear on the next
        /// read, and a null list gives empty groups.
        /// </summary>
        public ObservableCollection<PaymethodSaleViewModel> CashPaySource => PaySource(1);
        public ObservableCollection<PaymethodSaleViewModel> CardPaySource => PaySource(2, 5);
        public ObservableCollection<PaymethodSaleViewModel> UnionPaySource => PaySource(7);
        /// <summary>
        /// Takes every type outside 1, 2, 5 and 7, so the four groups together cover every method
        /// exactly once.
        /// </summary>
        public ObservableCollection<PaymethodSaleViewModel> SpecialPaySource =>
            new ObservableCollection<PaymethodSaleViewModel>((SourcePayMethod ?? new ObservableCollection<PaymethodSaleViewModel>()).Where(p => !new[] { 1, 2, 5, 7 }.Contains(p.PayMethod)));

        /// <summary>
        /// 打开支付方式窗口
        /// </summary>
        public DelegateCommand OnShowPayMethodCommand { get; private set; }

        /// <summary>
        /// 微信/支付宝扫码收款并售卡
        /// </summary>
        public DelegateCommand OnQRPayCommand { get; private set; }

        private void InitPay()
        {
            OnShowPayMethodCommand = new DelegateCommand(o =>
            {
                // oWindow is kept so that cash entry can own its dialog on this window and both
                // cash and other-way handlers can close it.
                oWindow = new PayMethodSelectView { DataContext = this, Owner = view };
                oWindow.ShowDialog();
            });
            OnQRPayCommand = new DelegateCommand(o =>
            {
                // Any PayWay other than CASH_ZFB is treated as WeChat; TypeNo carries the payment
                // enum value as text.
                bool zfb = PayWay == CASH_ZFB;
                AsyncFunc(new PayInfoModel { TypeName = zfb ? CASH_ZFB : CASH_WX, TypeNo = (zfb ? GlobalsEnum_Payment.com_zfb : GlobalsEnum_Payment.com_wx).ToString() });
            });
            // Keeps TotalInfo in step with the selected bonus rule whenever SelectedRcgModel
            // raises PropertyChanged.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(SelectedRcgModel))
                {
                    TotalInfo = TotalInfoModel.FromRule(SelectedRcgModel);
                }
            };
        }

        private ObservableCollection<PaymethodSaleViewModel> PaySource(params int[] types)
        {
            return new ObservableCollection<PaymethodSaleViewModel>((SourcePayMethod ?? new ObservableCollection<PaymethodSaleViewModel>()).Where(p => types.Contains(p.PayMethod)));
        }

        /// <summary>
        /// 现金: 输入金额记入支付方式列表
        /// </summary>
        public void SendPrintMes()
        {
            double unpaid = Unpaid(CASH);
            var input = new InputPayAmountView(new PayMethodModel { name = CASH, _amount = unpaid }, unpaid) { Owner = oWindow ?? view };
            // Cancelling leaves both the summary and the method window as they are.
            if (input.ShowDialog() != true)
            {
                return;
            }
            // Cash is recorded with type "1", and the new amount replaces an earlier cash amount
            // instead of adding to it.
            AddPay(CASH, "1", input.inputAmount);
            oWindow?.Close();
        }

        /// <summary>
        /// 其它方式 (银行卡、会员卡、券等): 收款等待 (PayingView) 并售卡
        /// </summary>
        public void payscan()
        {
            // The type is looked up by display name; when no method has that name, type 0 is sent.
            var way = SourcePayMethod?.FirstOrDefault(p => p.PayName == PayWay);
            oWindow?.Close();
            AsyncFunc(new PayInfoModel { TypeName = PayWay, TypeNo = (way?.PayMethod ?? 0).ToString() });
        }

        /// <summary>
        /// 应付总额减去其它支付方式的金额
        /// </summary>
        private double Unpaid(string name)
        {
            // The named line is excluded, and a missing total or summary counts as zero. Example:
            // total 200 with a card line of 150 leaves 50 for cash.
            return (double)(TotalInfo?.Total ?? 0) - (SourcePayInfo?.Where(p => p.TypeName != name).Sum(p => p.Amont) ?? 0);
        }

        private void AddPay(string name, string type, double amount)
        {
            if (SourcePayInfo == null)
            {
                SourcePayInfo = new ObservableCollection<PayInfoModel>();
            }
            // Lines are matched by display name, so each name has one line; a new line's TypeId is
            // its 1-based position when added.
            PayInfoModel pay = SourcePayInfo.FirstOrDefault(p => p.TypeName == name);
            if (pay == null)
            {
                pay = new PayInfoModel { TypeName = name, TypeNo = type, TypeId = (SourcePayInfo.Count + 1).ToString() };
                SourcePayInfo.Add(pay);
            }
            pay.Amont = amount;
        }

        /// <summary>
        /// 非现金的售卡: 支付概览中有非现金的一项时, 微信(3)/支付宝(4) 扫付款码 (QRCodePayView), 其它方式等待收款 (PayingView),
        /// 收款界面带上支付方式发出售卡请求 (已有该会员的卡时为充值, 同现金), paid 为其结果; 只有现金时 paid 为 null. 未收款时该项移出支付概览, 返回 false
        /// </summary>
        private bool PaySale(CardUpdateRequest cardUpdate, out PayInfoRes paid)
        {
            paid = null;
            // Only the first non-cash line is collected; with only cash lines, true is returned
            // with paid null and no dialog opens.
            PayInfoModel pay = cardUpdate.Pay.FirstOrDefault(p => p.TypeNo != GlobalData.CASH_TYPE);
            if (pay == null)
            {
                return true;
            }
            int payType = pay.TypeNo.ToInt();
            // The request goes through a JSON round trip into a dictionary, so the scene key can
            // sit beside its serialized fields.
            Dictionary<string, object> req = JObject.FromObject(cardUpdate).ToObject<Dictionary<string, object>>();
            // With no card on First the request is a sale, otherwise it is a recharge.
            req[DaoApi.SCENE] = cardUpdate.First?.Card == null ? DaoApi.SCENE_SALE : DaoApi.SCENE_RECHARGE;
            if (payType == GlobalsEnum_Payment.com_wx || payType == GlobalsEnum_Payment.com_zfb)
            {
                var qrPay = new QRCodePayView(req, view?.saleSnackbar, payType) { Owner = view };
                if (qrPay.ShowDialog() == true)
                {
                    // A completed scan whose result is not a PayInfoRes still yields an empty
                    // PayInfoRes, so success always has a non-null paid.
                    paid = qrPay.payRes as PayInfoRes ?? new PayInfoRes();
                }
            }
            else
            {
                var paying = new PayingView(req, view?.saleSnackbar, payType) { Owner = view };
                paying.ShowDialog();
                if (paying.Result)
                {
                    paid = new PayInfoRes();
                }
            }
            // The unpaid line is removed so the summary no longer counts it.
            if (paid == null)
            {
                SourcePayInfo.Remove(pay);
            }
            return paid != null;
        }

        /// <summary>
        /// 新会员: 界面上填写的资料
        /// </summary>
        private MemberInfoModel NewMemberInfo()
        {
            // sex and isSendMessage turn the booleans into 1 or 0.
            return new MemberInfoModel
            {
                memberName = MemberName,
                phone = Phone,
                birthday = Birth,
                sex = IsMan ? 1 : 0,
                idcardno = IdCardNo,
                address = Address,
                remark = Remark,
                isSendMessage = IsSendMessage ? 1 : 0,
                cardNo = MemberNo,
                startDate = StartDate,
                endDate = EndDate
            };
        }

        /// <summary>
        /// 按输入的工号查员工 (IMemberService.GetStaffList), 查不到时为 null
        /// </summary>
        private void KeyDownMC(TextBox textBox, MCPageEnum page, Action<StaffInfo> callback)
        {
            StaffInfo staff = null;
            try
            {
                // Takes the first staff member returned for the typed number.
                var found = IMemberService.GetStaffList(new { staffNo = textBox.Text })?.stafflist?.FirstOrDefault();
                if (found != null)
                {
                    staff = new StaffInfo { no = found.staffNo, name = found.staffName };
                }
            }
            catch (BnException ex)
            {
                ShowHandyControl.Growl.Warning(ex.Message);
            }
            // callback runs on every path, receiving null when nothing was found or the lookup
            // threw a BnException.
            callback(staff);
        }

        /// <summary>
        /// 带营销活动的卡种: 电子券由服务端随售卡发放
        /// </summary>
        private void ShowElectricCouponContainer()
        {
            ShowHandyControl.Growl.Warning("该卡种带营销活动, 请在营销中心售卡");
        }

        /// <summary>
        /// 售卡小票
        /// </summary>
        private void OnPrintingAsync(CardUpdateRequest cardUpdate, MemberInfoModel memberInfo)
        {
            // Null-conditional chains let missing parts print as null instead of throwing, and
            // each payment prints as name, a space, then amount.
            var detail = new
            {
                cardNo = memberInfo?.Card?.cardNo,
                memberInfo?.memberName,
                cardType = cardUpdate.Pare?.typeName,
                payAmt = cardUpdate.Rcg?.payAmt,
                giveAmt = cardUpdate.Rcg?.giveAmt,
                pays = cardUpdate.Pay?.Select(p => p.TypeName + " " + p.Amont)
            };
            // Opens without blocking, and the detail is the anonymous object serialized as
            // indented JSON.
            new priReprintView(new ReprintModel { CardNo = memberInfo?.Card?.cardNo, Detail = JsonConvert.SerializeObject(detail, Formatting.Indented) }) { Owner = view }.Show();
        }
    }
}
