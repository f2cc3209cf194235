/*
 * Checks the checkout's money rules by calling BillMoney, the whole-order discount view model,
 * SingleItemDiscRule and VIPCardPayRule directly with fixed amounts and no server. Payments are
 * built with BillMoney.Pay from a method, the amount received and the amount still unpaid, then
 * read back through PayViewModel. The Unpaid, Change and request cases therefore all rest on how
 * Pay splits the money received into a paid Total and a Balance. The discount cases drive the view
 * model through Mode and its text fields, then read the list it hands to its callback.
 */
using System.Collections.Generic;
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.BillOperator;
using BEA01.ViewModels.CreditReturn;
using BEA01.ViewModels.SingleItemDisc;
using Xunit;

namespace BN_SAAS.Tests.P004
{
    /// <summary>
    /// The checkout's money: what is left to pay, each payment and its change, discounts, member-card pay.
    /// </summary>
    public class MoneyRulesTests
    {
        /// <summary>
        /// The one pay method behind every payment built here; no assertion reads its codes.
        /// </summary>
        private static readonly PayMethodModel Cash = new PayMethodModel { payType = "01", name = "现金", type = "1" };

        /// <summary>
        /// Builds a discount whose two amount fields both hold the given value.
        /// </summary>
        private static DiscViewModel Disc(double amount) => new DiscViewModel(new DiscModel { discAmt = amount, discAmount = amount });

        [Fact]
        public void UnpaidIsTheBillLessDiscountsAndPayments()
        {
            var total = new TotalInfoModel { noPayAmount = 300 };
            // Pay(method, received, unpaid) caps the paid total at the unpaid amount: 100 against
            // 250 pays 100, and 50.1 against 150 pays 50.1.
            var pays = new List<PayViewModel> { new PayViewModel(null, BillMoney.Pay(Cash, 100, 250)), new PayViewModel(null, BillMoney.Pay(Cash, 50.1, 150)) };
            // 300 less the 50 discount less payments of 100 and 50.1 leaves 99.9.
            Assert.Equal(99.9, BillMoney.Unpaid(total, new List<DiscViewModel> { Disc(50) }, pays));
            // Null discount and payment lists count as none, so the unpaid 300 comes back
            // unchanged.
            Assert.Equal(300, BillMoney.Unpaid(total, null, null));
        }

        [Fact]
        public void ReceivingMoreThanUnpaidPaysTheUnpaidAndGivesChange()
        {
            // Receiving 200 against 130.5 unpaid: Total holds what goes onto the bill and Balance
            // holds what was handed over.
            var pay = new PayViewModel(null, BillMoney.Pay(Cash, 200, 130.5));
            Assert.Equal(130.5, pay.Total);
            Assert.Equal(200, pay.Balance);
            // Change is Balance minus Total: 200 − 130.5 = 69.5.
            Assert.Equal(69.5, BillMoney.Change(pay));
            // Receiving 100 against 130.5 gives no change rather than a negative amount.
            Assert.Equal(0, BillMoney.Change(new PayViewModel(null, BillMoney.Pay(Cash, 100, 130.5))));
        }

        [Fact]
        public void GroupedBillsAddTheirTotals()
        {
            TotalInfoModel total = BillMoney.Sum(null, new TotalInfoModel { totalAmount = 200, discAmount = 20, payAmount = 50, noPayAmount = 130 });
            total = BillMoney.Sum(total, new TotalInfoModel { totalAmount = 80, noPayAmount = 80 });
            // 280 = 200 + 80; the second bill has no discount, so 20 stays; unpaid is 130 + 80 =
            // 210.
            Assert.Equal(280, total.totalAmount);
            Assert.Equal(20, total.discAmount);
            Assert.Equal(210, total.noPayAmount);
        }

        [Fact]
        public void SettleRequestCarriesOnlyTheFieldsAPaymentHas()
        {
            // The payment model is built directly, not through Pay, and only a few of its fields
            // are set.
            var pay = new PayViewModel(null, new PayModel { payType = "05", payName = "押金", payAmount = 80, hardOrderDepositId = "D8" });
            Dictionary<string, string> req = pay.ReqData;
            // Request values are strings, so the amount 80 goes out as "80".
            Assert.Equal("80", req["payAmount"]);
            Assert.Equal("D8", req["hardOrderDepositId"]);
            // A field the payment never set is left out of the request rather than sent empty.
            Assert.False(req.ContainsKey("coupId"));
            Assert.Equal(80, pay.Balance);
        }

        [Fact]
        public void WholeOrderDiscountByAmountRateOrRealAmount()
        {
            List<DiscViewModel> given = null;
            // On a bill of 200, Mode 0 reads DiscAmountText as the amount taken off, and Submit
            // hands the resulting list to the callback.
            var vm = new AllOrderDiscViewModel(200, list => given = list) { Mode = 0, DiscAmountText = "30" };
            Assert.True(vm.Submit());
            Assert.Equal(30, given[0].DiscAmt);
            // The rate is the percentage of the bill still paid: (200 − 30) / 200 = 85.
            Assert.Equal(85, given[0].model.discRate);
            vm.Mode = 1;
            // Mode 1 takes a rate out of ten: 8.5 keeps 85% of 200, so 30 comes off.
            vm.DiscRateText = "8.5";
            Assert.True(vm.Submit());
            Assert.Equal(30, vm.DiscList[0].DiscAmt);
            vm.Mode = 2;
            // Mode 2 takes the amount actually paid: 200 − 150 = 50 off.
            vm.RealAmountText = "150";
            Assert.True(vm.Submit());
            Assert.Equal(50, vm.DiscList[0].DiscAmt);
        }

        [Fact]
        public void WholeOrderDiscountRefusesWhatTheBillCannotTake()
        {
            int calls = 0;
            // A 250 discount is more than the 200 bill.
            var vm = new AllOrderDiscViewModel(200, list => calls++) { Mode = 0, DiscAmountText = "250" };
            Assert.False(vm.Submit());
            Assert.NotNull(vm.ErrMsg);
            vm.Mode = 1;
            vm.DiscRateText = "10";
            Assert.False(vm.Submit());
            vm.Mode = 2;
            // In Mode 2, text that is not a number is refused.
            vm.RealAmountText = "abc";
            Assert.False(vm.Submit());
            // A refused Submit never calls the callback.
            Assert.Equal(0, calls);
        }

        [Fact]
        public void SingleItemDiscountByRealAmountRateOrAmount()
        {
            // Discount(price, realAmount, rate, amount): paying 80 on a 100 item takes 20 off.
            Assert.Equal(20, SingleItemDiscRule.Discount(100, "80", null, 0));
            // With no real amount, a rate of 8.5 on 100 keeps 85 and takes 15 off.
            Assert.Equal(15, SingleItemDiscRule.Discount(100, null, "8.5", 0));
            // Empty texts fall through to the fixed amount, 12.
            Assert.Equal(12, SingleItemDiscRule.Discount(100, "", "", 12));
        }

        [Fact]
        public void MemberCardPaysAtMostTheUnpaidAndItsBalance()
        {
            // Check(payText, cardBalanceText, unpaid, out money) returns null when it accepts the
            // amount and puts that amount in money.
            Assert.Null(VIPCardPayRule.Check("80", "100", 130, out double money));
            Assert.Equal(80, money);
            // 140 is over the 130 unpaid, even though the card holds 500.
            Assert.Equal("支付金额不能大于未付金额", VIPCardPayRule.Check("140", "500", 130, out money));
            // 120 fits within the 130 unpaid, but the card holds only 100.
            Assert.Equal("会员卡余额不足", VIPCardPayRule.Check("120", "100", 130, out money));
            // Zero counts as no amount entered.
            Assert.Equal("请输入支付金额", VIPCardPayRule.Check("0", "100", 130, out money));
        }
    }
}
