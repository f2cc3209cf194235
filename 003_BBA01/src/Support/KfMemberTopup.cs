/*
 * Takes a check-in deposit by recharging the chosen member's card. From builds an HPayInfo from a
 * member and an amount, and the caller stores it in temp_pay_info. Topup then sends an
 * ApiMemberTopupReq to MemberService.RechargeCard and writes either the related order id or an
 * error flag back into temp_pay_info, so temp_pay_info must be set before Topup runs.
 * CheckDataForm checks the request's fields in a fixed order, and GetDisplay turns its result into
 * the message shown to the user.
 */
using System;
using System.Collections.Generic;
using BBA01.Models;
using MemberCtrl.IServices;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 入住房间的订金: 以所选会员充值 (会员模块的 RechargeCard)
    /// </summary>
    public static class HPay
    {
        /// <summary>
        /// Static and settable, so one IMemberService is shared by every caller and can be swapped
        /// for another implementation.
        /// </summary>
        public static IMemberService MemberService { get; set; } = new MemberCtrl.IServices.MemberService.MemberService();

        /// <summary>
        /// 待付的订金
        /// </summary>
        public static HPayInfo temp_pay_info { get; set; }

        /// <summary>
        /// 所选会员与订金; 无会员时为 null
        /// </summary>
        public static HPayInfo From(KfMemberModel member, double amount)
        {
            // Copies the member's name, phone and ID number, and always sets keyNo to "S1"; the
            // amount is not checked here.
            return member == null ? null : new HPayInfo { name = member.name, mobile = member.phone, idcard = member.idCard, use_amt = amount, keyNo = "S1" };
        }

        /// <summary>
        /// 发起充值; 失败时记 payError 并提示
        /// </summary>
        public static void Topup(ApiMemberTopupReq req)
        {
            try
            {
                // A null response leaves payInfo set, but with a null order number.
                var res = MemberService.RechargeCard(req);
                temp_pay_info.payInfo = new HPayInfo.PayNo { no = res?.RelationOrderId };
            }
            catch (Exception ex)
            {
                // Exceptions are caught and turned into a flag plus a message. Topup never sets
                // payError back to false, so a flag left by an earlier failure stays set.
                temp_pay_info.payError = true;
                BN_Utils.ShowHandyControl.Growl.Error("充值失败: " + ex.Message);
            }
        }
    }

    public class HPayInfo
    {
        public string name { get; set; }
        public string mobile { get; set; }
        public string idcard { get; set; }
        public bool payError { get; set; }
        public double use_amt { get; set; }
        /// <summary>
        /// 支付方式 (S1: 仅订金)
        /// </summary>
        public string keyNo { get; set; }
        public PayNo payInfo { get; set; }
        public string invoice { get; set; }
        public string invoiceTitle { get; set; }
        public string invoiceTax { get; set; }
        public double GiftPercent { get; set; }
        public string Coupon { get; set; }

        public class PayNo
        {
            public string no { get; set; }
        }
    }

    public enum EnumOpType
    {
        Openroom
    }

    public enum PromptResultTypeEnum
    {
        AllRight,
        NoName,
        NoPhone,
        NoIdNumber,
        NoAmount
    }

    /// <summary>
    /// 会员充值的请求
    /// </summary>
    public class ApiMemberTopupReq
    {
        public string MemberName { get; set; }
        public string MemberPhone { get; set; }
        public string MemberIdNumber { get; set; }
        public EnumOpType OpType { get; set; }
        public double MainAmt { get; set; }
        public string PaymentWay { get; set; }
        public string PayNo { get; set; }
        public string Invoice { get; set; }
        public string InvoiceTitle { get; set; }
        public string InvoiceTax { get; set; }
        public double GiftPercent { get; set; }
        public string RoomID { get; set; }
        public string RoomName { get; set; }
        public int MemberCreate { get; set; }
        public string Coupon { get; set; }
        public bool IsSplitPay { get; set; }

        /// <summary>
        /// 表单检查: 姓名、手机、证件号、金额 (skip 中的不查)
        /// </summary>
        public PromptResultTypeEnum CheckDataForm(List<string> skip)
        {
            // Checks run in a fixed order and the first failure is returned. For example, an empty
            // MemberName with MainAmt 0 gives NoName. skip holds property names produced by
            // nameof, such as "MemberPhone", and must not be null.
            if (!skip.Contains(nameof(MemberName)) && string.IsNullOrWhiteSpace(MemberName))
                return PromptResultTypeEnum.NoName;
            if (!skip.Contains(nameof(MemberPhone)) && string.IsNullOrWhiteSpace(MemberPhone))
                return PromptResultTypeEnum.NoPhone;
            if (!skip.Contains(nameof(MemberIdNumber)) && string.IsNullOrWhiteSpace(MemberIdNumber))
                return PromptResultTypeEnum.NoIdNumber;
            // Zero and negative amounts both fail, unless "MainAmt" is in skip.
            if (!skip.Contains(nameof(MainAmt)) && MainAmt <= 0)
                return PromptResultTypeEnum.NoAmount;
            return PromptResultTypeEnum.AllRight;
        }
    }

    public static class CommConstant
    {
        /// <summary>
        /// 开房时不新建会员
        /// </summary>
        public const int RoomMemberCreate = 0;

        /// <summary>
        /// AllRight, and any value not listed, falls to the default text "正确".
        /// </summary>
        public static string GetDisplay(this PromptResultTypeEnum result)
        {
            switch (result)
            {
                case PromptResultTypeEnum.NoName: return "缺少姓名";
                case PromptResultTypeEnum.NoPhone: return "缺少手机号";
                case PromptResultTypeEnum.NoIdNumber: return "缺少证件号";
                case PromptResultTypeEnum.NoAmount: return "金额不正确";
                default: return "正确";
            }
        }
    }
}
