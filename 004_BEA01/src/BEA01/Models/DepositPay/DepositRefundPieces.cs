/*
 * Defines the small data shapes used by deposit refunds, plus request helpers that wrap the member
 * and online-refund service calls so they report results instead of throwing.
 * CrmRequest.requestAsync parses a JSON request, accepts only the stored-value balance query,
 * looks the card up through MemberService and returns a JObject whose code is "0" with data.amount
 * on success. UbisRequest.getIsBillCheckedAsync runs RefundOnlinePayment and reports the outcome
 * as a CheckErrorCode. Both run on a thread-pool task, turn a BnException into a failure code with
 * its message, and let any other exception fault the task. MemberCtrl_ holds one shared instance
 * of each requester, and the view-model types build a panel with a card-number box and an amount
 * box.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using BEA01.Models.DepositPay;
using BN_Base.Comm;
using BN_Utils;
using MemberCtrl.IServices.MemberService;
using Newtonsoft.Json.Linq;

namespace BEA01.Models.DepositPay
{
    public enum DepositType
    {
        Cash,
        Account,
        ECoupon
    }

    /// <summary>
    /// 储值卡可退金额的查询
    /// </summary>
    public class DebitActPresentMessageModel
    {
        public string DevCode { get; set; }
        public string ShopCode { get; set; }
        public string CrdNo { get; set; }
    }

    /// <summary>
    /// 退款失败的记录
    /// </summary>
    public class PayloadInfoModel
    {
        public int subType { get; set; }
        public string message { get; set; }
    }

    public enum MidWareErrorlCode
    {
        存储卡退款失败 = 1
    }

    /// <summary>
    /// 电子券押金的退款: 收银机、门店、单号与流水号
    /// </summary>
    public class PayCancelData
    {
        public string devCode { get; set; }
        public string orderTime { get; set; }
        public string receiptsCode { get; set; }
        public string shopCode { get; set; }
        public string transferCode { get; set; }
        public string billCloseMark { get; set; }
    }

    /// <summary>
    /// 应答: code "0" 成功
    /// </summary>
    public class CheckErrorCode
    {
        public string code { get; set; }
        public string message { get; set; }
    }
}

namespace MemberCtrl
{
    /// <summary>
    /// 押金退款的会员与线上请求: 储值卡可退金额 (MemberService.GetMemberCardDetail), 电子券退款 (RefundOnlinePayment)
    /// </summary>
    public static class MemberCtrl_
    {
        /// <summary>
        /// Each requester is created once, when the type is first used, and shared by every caller.
        /// There is no setter, so the instance cannot be replaced.
        /// </summary>
        public static CrmRequest RequestCRM { get; } = new CrmRequest();
        public static UbisRequest RequestUBIS { get; } = new UbisRequest();
    }

    public class CrmRequest
    {
        /// <summary>
        /// json: {Account: {CrdNo}, Option}; Option "request/debitActPresentQuery" 为储值卡的余额: {code "0", data: {amount}}, 否则 code 为失败
        /// </summary>
        public Task<dynamic> requestAsync(string json)
        {
            // The work runs on a thread-pool thread, so any UI update made from the result has to
            // happen after the await, on the caller's side.
            return Task.Run<dynamic>(() =>
            {
                JObject req = JObject.Parse(json);
                // Any Option other than the balance query gets code "9999" instead of an
                // exception, so callers only need to check code.
                if ((string)req["Option"] != "request/debitActPresentQuery")
                {
                    return new JObject { ["code"] = "9999", ["message"] = "不支持的请求: " + req["Option"] };
                }
                try
                {
                    // The request must contain Account.CrdNo. The null-conditional means that a
                    // null detail and a null cardinfo are both treated as no card.
                    var card = new MemberService().GetMemberCardDetail(new { cardNo = (string)req["Account"]["CrdNo"] })?.cardinfo;
                    // Example: a card whose cardinfo.amount is 50 yields {code "0", message "",
                    // data {amount 50}}. A missing card yields code "30002".
                    return card == null ? new JObject { ["code"] = "30002", ["message"] = "无此储值卡" }
                        : new JObject { ["code"] = "0", ["message"] = string.Empty, ["data"] = new JObject { ["amount"] = card.amount } };
                }
                catch (BnException ex)
                {
                    // Only BnException becomes code "1". Other exceptions escape the lambda and
                    // fault the returned task.
                    return new JObject { ["code"] = "1", ["message"] = ex.Message };
                }
            });
        }
    }

    public class UbisRequest
    {
        /// <summary>
        /// 电子券押金退款 (RefundOnlinePayment)
        /// </summary>
        public Task<CheckErrorCode> getIsBillCheckedAsync(PayCancelData data)
        {
            return Task.Run(() =>
            {
                try
                {
                    // The return value, if any, is not used. Reaching the next line without a
                    // BnException is what counts as success.
                    new BEA01.Iservices.BEA01Service.BEA01Service().RefundOnlinePayment(data);
                    return new CheckErrorCode { code = "0" };
                }
                catch (BnException ex)
                {
                    return new CheckErrorCode { code = "1", message = ex.Message };
                }
            });
        }
    }
}

namespace BEA01.Tools
{
    public static class Log
    {
        /// <summary>
        /// Forwards to LogHelper at info level.
        /// </summary>
        public static void WriteLog(string msg)
        {
            LogHelper.Info(msg);
        }
    }
}

namespace BEA01.ViewModels.DepositPay
{
    /// <summary>
    /// 储值卡退款的输入: 卡号与金额
    /// </summary>
    public class InputCardNo
    {
        /// <summary>
        /// The chain InputCardNo, viewModel, control is built once per InputCardNo, so each
        /// instance owns its own panel.
        /// </summary>
        public InputCardNoViewModel viewModel { get; } = new InputCardNoViewModel();
    }

    public class InputCardNoViewModel
    {
        public InputCardNoControl control { get; } = new InputCardNoControl();
    }

    public class InputCardNoControl : StackPanel
    {
        /// <summary>
        /// The order of Children sets the vertical layout: card label, card box, amount label with
        /// an 8-pixel top margin, then the amount box.
        /// </summary>
        public InputCardNoControl()
        {
            this.Children.Add(new TextBlock { Text = "储值卡号" });
            this.Children.Add(this.CrdNoTxt);
            this.Children.Add(new TextBlock { Text = "退款金额", Margin = new Thickness(0, 8, 0, 0) });
            this.Children.Add(this.TxnAmt);
        }

        public TextBox CrdNoTxt { get; } = new TextBox { MinWidth = 200 };
        public AmountBox TxnAmt { get; } = new AmountBox { MinWidth = 200 };
    }

    /// <summary>
    /// 金额输入
    /// </summary>
    public class AmountBox : TextBox
    {
        public decimal Value
        {
            // Empty or unparseable text reads as 0. For example, "abc" gives 0 and "12.5" gives
            // 12.5, parsed with the current culture.
            get => decimal.TryParse(this.Text, out decimal value) ? value : 0;
            // Setting always writes two decimals, so a value of 3 shows as "3.00".
            set => this.Text = value.ToString("0.00");
        }
    }
}
