using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Utils;
using MemberCtrl.APIRepository;
using MemberCtrl.Dto;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.Models;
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

        public ObservableCollection<PaymethodSaleViewModel> CashPaySource => PaySource(1);
        public ObservableCollection<PaymethodSaleViewModel> CardPaySource => PaySource(2, 5);
        public ObservableCollection<PaymethodSaleViewModel> UnionPaySource => PaySource(7);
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
                oWindow = new PayMethodSelectView { DataContext = this, Owner = view };
                oWindow.ShowDialog();
            });
            OnQRPayCommand = new DelegateCommand(o =>
            {
                if (this.SelectMemberType == null || this.SelectedRcgModel == null)
                {
                    ShowHandyControl.Growl.Warning("请选择会员卡类型和充值模型");
                    return;
                }
                var qrPay = new QRCodePayView(SaleRequest(), view?.saleSnackbar, PayWay == CASH_ZFB ? GlobalsEnum_Payment.com_zfb : GlobalsEnum_Payment.com_wx) { Owner = view };
                if (qrPay.ShowDialog() == true)
                {
                    TipViewModel.ShowTip("售卡成功");
                }
            });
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
            double unpaid = (double)(TotalInfo?.Total ?? 0) - (SourcePayInfo?.Where(p => p.TypeName != CASH).Sum(p => p.Amont) ?? 0);
            var input = new InputPayAmountView(new PayMethodModel { name = CASH, _amount = unpaid }, unpaid) { Owner = oWindow ?? view };
            if (input.ShowDialog() != true)
            {
                return;
            }
            AddPay(CASH, "1", input.inputAmount);
            oWindow?.Close();
        }

        /// <summary>
        /// 其它方式 (银行卡、会员卡、券等): 收款等待 (PayingView) 并售卡
        /// </summary>
        public void payscan()
        {
            var way = SourcePayMethod?.FirstOrDefault(p => p.PayName == PayWay);
            oWindow?.Close();
            if (this.SelectMemberType == null || this.SelectedRcgModel == null)
            {
                ShowHandyControl.Growl.Warning("请选择会员卡类型和充值模型");
                return;
            }
            new PayingView(SaleRequest(), view?.saleSnackbar, way?.PayMethod ?? 0) { Owner = view }.ShowDialog();
        }

        private void AddPay(string name, string type, double amount)
        {
            if (SourcePayInfo == null)
            {
                SourcePayInfo = new ObservableCollection<PayInfoModel>();
            }
            PayInfoModel pay = SourcePayInfo.FirstOrDefault(p => p.TypeName == name);
            if (pay == null)
            {
                pay = new PayInfoModel { TypeName = name, TypeNo = type, TypeId = (SourcePayInfo.Count + 1).ToString() };
                SourcePayInfo.Add(pay);
            }
            pay.Amont = amount;
        }

        /// <summary>
        /// 扫码/刷卡收款用的售卡请求
        /// </summary>
        private Dictionary<string, object> SaleRequest()
        {
            Dictionary<string, object> req = JObject.FromObject(new CardUpdateRequest
            {
                Pare = SelectMemberType,
                Rcg = SelectedRcgModel,
                Info = TotalInfo,
                Pay = SourcePayInfo?.ToList() ?? new List<PayInfoModel>(),
                First = MemberInfo ?? NewMemberInfo(),
                UserId = StaffId,
                Password = Password
            }).ToObject<Dictionary<string, object>>();
            req[DaoApi.SCENE] = DaoApi.SCENE_SALE;
            return req;
        }

        /// <summary>
        /// 新会员: 界面上填写的资料
        /// </summary>
        private MemberInfoModel NewMemberInfo()
        {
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
            var detail = new
            {
                cardNo = memberInfo?.Card?.cardNo,
                memberInfo?.memberName,
                cardType = cardUpdate.Pare?.typeName,
                payAmt = cardUpdate.Rcg?.payAmt,
                giveAmt = cardUpdate.Rcg?.giveAmt,
                pays = cardUpdate.Pay?.Select(p => p.TypeName + " " + p.Amont)
            };
            new priReprintView(new ReprintModel { CardNo = memberInfo?.Card?.cardNo, Detail = JsonConvert.SerializeObject(detail, Formatting.Indented) }) { Owner = view }.Show();
        }
    }
}
