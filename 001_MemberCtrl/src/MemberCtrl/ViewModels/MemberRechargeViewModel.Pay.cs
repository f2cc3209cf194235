/*
 * Recharge-screen part of the view model. It looks up a member by card number or phone, lets the
 * operator pick a bonus rule, splits the amount across payment methods, and collects non-cash
 * payments through a scan-code or waiting dialog. The pay summary SourcePayInfo and the totals
 * TotalInfo are shared state. GetMemberInfo creates both when they are missing, and
 * OnSelectPayMethod reads TotalInfo.RealMoney and SourcePayInfo, so they must exist first. Service
 * BnExceptions become on-screen messages or log entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Utils;
using MemberCtrl.APIRepository;
using MemberCtrl.Dto;
using MemberCtrl.Dto.Reprint;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Models.Face;
using BN_Base.Utils;
using MemberCtrl.Utils;
using MemberCtrl.Views;
using MemberCtrl.Views.Pop;

namespace MemberCtrl.ViewModels
{
    public partial class MemberRechargeViewModel
    {
        private DelegateCommand _onSelectPayMethodCommand;

        /// <summary>
        /// 选择支付方式并输入金额
        /// </summary>
        public DelegateCommand OnSelectPayMethodCommand
        {
            // Created on first access and then reused; the argument is cast with as, so anything
            // that is not a PayMethodModel arrives as null and is ignored.
            get { return _onSelectPayMethodCommand ?? (_onSelectPayMethodCommand = new DelegateCommand(o => OnSelectPayMethod(o as PayMethodModel))); }
        }

        /// <summary>
        /// 查会员: 0 初始化, 1 按卡号, 2 充值信息 (卡号或手机号), 5 按手机号
        /// </summary>
        private void GetMemberInfo(int type, string no = null)
        {
            // TotalInfo and SourcePayInfo are prepared before the early return, so a type-0
            // initialising call still sets them up.
            if (TotalInfo == null)
            {
                TotalInfo = TotalInfoModel.FromRule(SelectedRcgModel);
            }
            if (SourcePayInfo == null)
            {
                SourcePayInfo = new ObservableCollection<PayInfoModel>();
            }
            if (type == 0 || string.IsNullOrEmpty(no))
            {
                return;
            }
            try
            {
                // Type 5 always queries by phone, type 2 queries by phone only when IsPhoneNo is
                // set, and every other type queries by card number.
                bool byPhone = type == 5 || (type == 2 && IsPhoneNo);
                MemberQueryRes res = mySrv.GetMemberInfo(byPhone ? (object)new { phone = no } : new { cardNo = no });
                // Only the first returned card is used; a null response or an empty list is
                // reported as member not found.
                MemberCardModel card = res?.cardList?.FirstOrDefault();
                if (card == null)
                {
                    ShowErrMsg("会员不存在");
                    return;
                }
                CardNo = card.cardNo;
                CardPhone = card.phone;
                CardUid = card.cardUid;
                InputMemberNo = card.cardNo;
                FaceList = card.faceImgs;
                IsShowDetail = "Visible";
                // The selector entry is matched on CardType equal to the card's typeId; with no
                // match, the previous selection stays.
                MemberCardInfoViewModel cardType = SourceMemberInfo?.FirstOrDefault(t => t.CardType == card.typeId);
                if (cardType != null)
                {
                    SelectItem = cardType;
                }
                // Only the recharge lookup reloads the bonus rules for the card's type and then
                // recomputes the totals from the resulting selected rule.
                if (type == 2)
                {
                    SetMemberRcg(card.typeId);
                    TotalInfo = TotalInfoModel.FromRule(SelectedRcgModel);
                }
            }
            catch (BnException ex)
            {
                ShowErrMsg(ex.Message);
            }
            finally
            {
                // Runs after any path inside try, including not-found and failure, but not after
                // the early return above it.
                IsEnable = true;
            }
        }

        /// <summary>
        /// 选择充送规则 (SelectRcgGiveView, 所选卡种的规则)
        /// </summary>
        private void OnSelectRcgType(object d)
        {
            List<RcgGiveModel> rules;
            try
            {
                // Rules are fetched for the currently selected card type; a null response becomes
                // an empty list, so the dialog still opens.
                rules = mySrv.GetCardTypeInfo(new { typeId = SelectItem?.CardType })?.rcgGiveGrades ?? new List<RcgGiveModel>();
            }
            catch (BnException ex)
            {
                ShowErrMsg(ex.Message);
                return;
            }
            var rcgView = new SelectRcgGiveView(rules) { Owner = view };
            // Cancelling, or confirming without a selection, keeps the current rule and totals.
            if (rcgView.ShowDialog() != true || rcgView.selectRcg == null)
            {
                return;
            }
            SelectedRcgModel = rcgView.selectRcg;
            TotalInfo = TotalInfoModel.FromRule(SelectedRcgModel);
        }

        /// <summary>
        /// 支付方式: 输入该方式的金额 (InputPayAmountView), 现金排在支付概览的第一项
        /// </summary>
        private void OnSelectPayMethod(PayMethodModel method)
        {
            if (method == null)
            {
                return;
            }
            foreach (var m in SourcePayMethod)
            {
                // Marks only the chosen method as selected, comparing by reference.
                m.IsSelected = m == method;
            }
            PayInfoModel pay = SourcePayInfo.FirstOrDefault(p => p.TypeNo == method.payType);
            // The method's own line is left out so it can be re-entered. Example: RealMoney 100, a
            // cash line of 30 and an existing WeChat line of 50 give unpaid 70 when editing
            // WeChat, and the dialog starts at 50.
            double unpaid = (double)TotalInfo.RealMoney - SourcePayInfo.Where(p => p != pay).Sum(p => p.Amont);
            // A method not yet in the summary starts at the whole unpaid amount.
            method._amount = pay?.Amont ?? unpaid;
            var input = new InputPayAmountView(method, unpaid) { Owner = view };
            if (input.ShowDialog() != true)
            {
                return;
            }
            if (pay == null)
            {
                pay = new PayInfoModel { TypeName = method.name, TypeNo = method.payType };
                // Cash goes to the front and every other method to the end, so the summary keeps
                // cash first.
                if (method.payType == GlobalData.CASH_TYPE)
                {
                    SourcePayInfo.Insert(0, pay);
                }
                else
                {
                    SourcePayInfo.Add(pay);
                }
                // TypeId is renumbered 1..n after each insertion, because inserting cash at index
                // 0 shifts every other line.
                for (int i = 0; i < SourcePayInfo.Count; i++)
                {
                    SourcePayInfo[i].TypeId = (i + 1).ToString();
                }
            }
            UpdatePayInfo(new PayInfoRes { PayType = method.payType.ToInt(), Name = method.name, Amount = input.inputAmount });
        }

        /// <summary>
        /// 现金收款: 记入支付概览
        /// </summary>
        private void GetPayResult(PayInfoRes info)
        {
            LogHelper.Info("会员充值现金收款:" + info.Amount);
            UpdatePayInfo(info);
        }

        /// <summary>
        /// 非现金的充值: 微信(3)/支付宝(4) 扫付款码 (QRCodePayView), 其它方式等待收款 (PayingView); 收款界面带上支付方式充值
        /// </summary>
        private ServiceResult<PayInfoRes> PayRecharge(Dictionary<string, object> req, PayInfoModel pay)
        {
            // The caller's dictionary is marked as a recharge in place, before either dialog
            // receives it.
            req[DaoApi.SCENE] = DaoApi.SCENE_RECHARGE;
            int payType = pay.TypeNo.ToInt();
            bool paid;
            // Types 3 and 4 use the scan dialog, with com_zfb for 4 and com_wx for 3; every other
            // type waits in PayingView.
            if (payType == 3 || payType == 4)
            {
                paid = new QRCodePayView(req, view?.rechargeSnackbar, payType == 4 ? GlobalsEnum_Payment.com_zfb : GlobalsEnum_Payment.com_wx) { Owner = view }.ShowDialog() == true;
            }
            else
            {
                var paying = new PayingView(req, view?.rechargeSnackbar, payType) { Owner = view };
                paying.ShowDialog();
                paid = paying.Result;
            }
            // Only success or failure is reported, and Model is not set even when payment
            // completed.
            return new ServiceResult<PayInfoRes> { IsSuccess = paid, ErrorMsg = paid ? null : "支付未完成" };
        }

        /// <summary>
        /// 选择营业员
        /// </summary>
        private void OnSelectStaffMethod(object d)
        {
            var select = new OperAndStaffSelectBox(new MemberSelectStaffAndOperModel { Tag = 1 }) { Owner = view };
            // Cancelling, or confirming with no selection, leaves the current sales staff
            // unchanged.
            if (select.ShowDialog() == true && select.SelectedItem != null)
            {
                SetSalesInfo(select.SelectedItem.No, select.SelectedItem.Name, select.SelectedItem.RecordId);
            }
        }

        /// <summary>
        /// 卡种的业绩员工
        /// </summary>
        private void SetStaffToCp(int staffId)
        {
            // Replaces the list with one entry holding the whole share (100%), using the id as
            // both number and code.
            SourceYjStaff = new ObservableCollection<MemberYjStaffViewModel>
            {
                new MemberYjStaffViewModel(this) { StaffNo = staffId.ToString(), Staffcode = staffId.ToString(), StrRatio = "100%", AmountRatio = 100 }
            };
            StaffNotice = "业绩员工: " + staffId;
        }

        /// <summary>
        /// 人脸组里该会员登记的人脸
        /// </summary>
        private void GetGroupRes(int groupCode)
        {
            try
            {
                MCFaceInfoModel face = mySrv.QueryMCFaceRegister(new { groupCode, cardNo = CardNo });
                if (face != null)
                {
                    // The list is created if missing, and each call appends without checking for
                    // an entry that is already there.
                    FaceList = FaceList ?? new List<MCFaceInfoModel>();
                    FaceList.Add(face);
                }
            }
            catch (BnException ex)
            {
                // A failed lookup is only logged, and FaceList stays as it was.
                LogHelper.Error("人脸组读取失败", ex);
            }
        }
    }
}
