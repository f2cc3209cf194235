/*
 * Checks the member service's rules against a TestServer set up in each test with a canned reply,
 * through Returns or Answer. Most tests assert on the path and body of the last request
 * (server.Path, server.Body) and on what the service parsed from the reply. Others check that a
 * call makes no request at all, either because the recharge check refuses early or because the
 * method under test is a plain text or amount helper.
 */
using System.Collections.Generic;
using System.Linq;
using MemberCtrl.IServices;
using MemberCtrl.IServices.MemberService;
using MemberCtrl.Models;
using MemberCtrl.Models.Face;
using MemberCtrl.Utils;
using Xunit;

namespace BN_SAAS.Tests.P001
{
    /// <summary>
    /// The rules the member jobs rest on: pay methods, recharge-give rules, totals, types, face results.
    /// </summary>
    public class MemberRulesTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own
        /// MemberService and nothing held in it carries over between tests.
        /// </summary>
        private readonly IMemberService service = new MemberService();

        [Fact]
        public void PayMethodsAreReadFromTheMethodList()
        {
            // The reply lists id 3 before id 1. The assertion expects the same order back, so
            // GetPaymentMethods keeps the server's order and maps each name to PayName.
            using (var server = new TestServer().Returns(new { methodlist = new[] { new { id = "3", name = "微信", payType = "3" }, new { id = "1", name = "现金", payType = "1" } } }))
            {
                List<PayMethodModel> methods = service.GetPaymentMethods(null);
                Assert.Equal("paymgr/getpaymethods", server.Path);
                Assert.Equal(new[] { "微信", "现金" }, methods.Select(m => m.PayName));
            }
        }

        /// <summary>
        /// Cash comes first whatever the server sends. With ids 3 then 1 the cash entry is moved to
        /// the front. With a reply holding only id 4 and no cash at all, cash still leads, so the
        /// cash entry is added rather than taken from the reply. The property is read once under
        /// each server and the two reads give different lists.
        /// </summary>
        [Fact]
        public void RechargePayMethodsStartWithCash()
        {
            using (new TestServer().Returns(new { methodlist = new[] { new { id = "3", name = "微信", payType = "3" }, new { id = "1", name = "现金", payType = "1" } } }))
            {
                Assert.Equal(new[] { "现金", "微信" }, GlobalData.MemberPayMethod.Select(m => m.PayName));
            }
            using (new TestServer().Returns(new { methodlist = new[] { new { id = "4", name = "支付宝", payType = "4" } } }))
            {
                Assert.Equal(new[] { "现金", "支付宝" }, GlobalData.MemberPayMethod.Select(m => m.PayName));
            }
        }

        [Fact]
        public void RuleWithoutAmountIsRefused()
        {
            // An RcgGiveModel with no payAmt is refused with the amount message before any request
            // is made.
            Assert.False(service.MemberAccountRechargeVerify(new RcgGiveModel(), true, out string msg));
            Assert.Equal("充值金额必须大于0", msg);
        }

        [Fact]
        public void UnauthorizedRuleIsRefusedWithoutMessage()
        {
            // A positive amount with the flag argument false is refused, but msg stays null, so
            // this refusal has no text to show.
            Assert.False(service.MemberAccountRechargeVerify(new RcgGiveModel { payAmt = 100 }, false, out string msg));
            Assert.Null(msg);
        }

        [Fact]
        public void RuleMustStillBeOneOfTheCardTypesRules()
        {
            var rule = new RcgGiveModel { id = "G1", typeId = "T1", payAmt = 100, giveAmt = 20 };
            // The rule passes only while its id is still among the rcgGiveGrades returned for its
            // typeId. G1 is listed, so the check passes after one gift/getcardtypeinfo request
            // sent with typeId T1. When the same rule is checked against a reply listing only G2,
            // it is refused with the no-longer-valid message.
            using (var server = new TestServer().Returns(new { rcgGiveGrades = new[] { new { id = "G1" } } }))
            {
                Assert.True(service.MemberAccountRechargeVerify(rule, true, out string msg));
                Assert.Equal("gift/getcardtypeinfo", server.Path);
                Assert.Equal("T1", (string)server.Body["typeId"]);
            }
            using (new TestServer().Returns(new { rcgGiveGrades = new[] { new { id = "G2" } } }))
            {
                Assert.False(service.MemberAccountRechargeVerify(rule, true, out string msg));
                Assert.Equal("该充送规则已失效", msg);
            }
        }

        [Fact]
        public void AServerRuleIsAuthorisedUnlessItSaysNot()
        {
            // G1 has no IsAuth and G2 has "0". GetCardTypeInfo reports them as "1" and "0", so a
            // missing flag reads as authorised and only an explicit "0" withholds it.
            using (new TestServer().Returns(new { rcgGiveGrades = new object[] { new { id = "G1" }, new { id = "G2", IsAuth = "0" } } }))
            {
                List<RcgGiveModel> rules = service.GetCardTypeInfo(new { typeId = "T1" }).rcgGiveGrades;
                Assert.Equal(new[] { "1", "0" }, rules.Select(r => r.IsAuth));
            }
        }

        [Fact]
        public void CustomAmountNeedsNoServerRule()
        {
            // With IsSelfDefine "1" the check passes on the amount alone: no rule lookup, and the
            // server records no request.
            using (var server = new TestServer())
            {
                Assert.True(service.MemberAccountRechargeVerify(new RcgGiveModel { IsSelfDefine = "1", payAmt = 50 }, true, out string msg));
                Assert.Empty(server.Requests);
            }
        }

        [Fact]
        public void RuleGivesFaceValueAndAmountDue()
        {
            // Traced: payAmt 1000 and giveAmt 200 give FaceValue 1200 (paid plus given), Total
            // 1000 (the amount due) and noPayAmount 200 (the given part, which is not paid for).
            TotalInfoModel total = TotalInfoModel.FromRule(new RcgGiveModel { payAmt = 1000, giveAmt = 200 });
            Assert.Equal(1200m, total.FaceValue);
            Assert.Equal(1000m, total.Total);
            Assert.Equal(200, total.noPayAmount);
            // a rule that gives nothing still takes a payment other than cash
            Assert.Equal(100m, TotalInfoModel.FromRule(new RcgGiveModel { payAmt = 100 }).OffMoney);
        }

        [Fact]
        public void MemberTypesAreListedAndSelected()
        {
            MemberTypeModel selected = null;
            using (new TestServer().Returns(new { typelist = new[] { new { typeId = "T1", typeName = "金卡" }, new { typeId = "T2", typeName = "银卡" } } }))
            {
                // One list entry is built per typelist row, and each entry carries a SelectCommand
                // that hands its model to the callback. Running the second entry's command leaves
                // selected set to T2. The callback's second parameter is not used here.
                List<MemberCtrl.Dto.MemberTypeList> list = service.MemberTypeSelect(11, (d, o) => selected = d as MemberTypeModel);
                list[1].model.SelectCommand.Execute(null);
            }
            Assert.Equal("T2", selected.TypeId);
        }

        [Fact]
        public void RefusedTypeDeleteGivesTheReason()
        {
            using (var server = new TestServer())
            {
                // Every path gets an envelope with no data and the third argument as its message.
                // MemberTypeDelete returns false and passes that message out through error, after
                // posting to giftqa/deletetype.
                server.Answer = path => TestServer.Envelope(null, "1001", "该类型已有会员");
                var item = new MemberCtrl.Dto.MemberTypeList { model = new MemberTypeModel { typeId = "T1" } };
                Assert.False(service.MemberTypeDelete(item, out string error, o => { }));
                Assert.Equal("giftqa/deletetype", server.Path);
                Assert.Equal("该类型已有会员", error);
            }
        }

        [Fact]
        public void FaceRegisterAndAuthResultsAreTakenFromTheirKeys()
        {
            // Registration and validation results are read from different keys, faceimginfo and
            // membercardinfo. Each reply holds only its own key, so each assertion passes only if
            // its call reads that key.
            using (new TestServer().Returns(new { faceimginfo = new { status = 1, faceImgId = "F1" } }))
            {
                MCFaceInfoModel face = service.QueryMCFaceRegister(new { queryTaskId = "Q1" });
                Assert.Equal("F1", face.faceImgId);
            }
            using (new TestServer().Returns(new { membercardinfo = new { status = 1, cardNo = "800001" } }))
            {
                MCFaceAuthModel auth = service.QueryMCValidateResult(new { memberId = "M1" });
                Assert.Equal("800001", auth.cardNo);
            }
        }

        [Fact]
        public void TransferAmountMustBeANumber()
        {
            // IsNumeric accepts a decimal with a point and refuses text with no digits.
            Assert.True(BN_Utils.Utils.MemberCard.MemberCardUtil.IsNumeric("100.50"));
            Assert.False(BN_Utils.Utils.MemberCard.MemberCardUtil.IsNumeric("一百"));
        }

        [Fact]
        public void CustomAmountInputAllowsTwoDecimals()
        {
            // Accepts a trailing point, as while the value is still being typed, and up to two
            // decimals. A third decimal or a second point is refused.
            Assert.True(BN_Base.Config.BN_Com.IsValidDecimalText("12."));
            Assert.True(BN_Base.Config.BN_Com.IsValidDecimalText("12.34"));
            Assert.False(BN_Base.Config.BN_Com.IsValidDecimalText("12.345"));
            Assert.False(BN_Base.Config.BN_Com.IsValidDecimalText("1.2.3"));
        }
    }
}
