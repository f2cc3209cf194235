/*
 * Checks order-screen rules through their view models and helpers. The charge-back stepper keeps
 * its count between 0 and the ordered Num, and submits only a count above zero. Refund text with
 * full-width digits parses as a number. A read hand card becomes the parameter dictionary a
 * consumption screen reads. A summary line shows the server's fields. A changed price becomes the
 * line price only once calculate type 3 is on the line.
 */
using System.Collections.Generic;
using BCA01.ExtensionMethods;
using BCA01.Models;
using BCA01.ViewModels;
using BN_Utils.Fixed;
using BN_Utils.Utils.HandCard;
using Xunit;

namespace BN_SAAS.Tests.P007
{
    public class OrderRulesTests
    {
        [Fact]
        public void ChargeBackStaysBetweenZeroAndTheOrderedQuantity()
        {
            // The delegate passed to the constructor is ignored here, and Num 2 is the ordered
            // quantity that caps the charge-back count.
            var model = new ChargeBackOrderModel(o => { }) { Num = 2 };
            // Subtracting at 0 must leave the count at 0, and three pluses from 0 must stop at
            // Num, so the count ends at 2, not 3.
            model.OnClickSubCommand.Execute(null);
            Assert.Equal(0, model.ChargeBackNum);
            model.OnClickPlusCommand.Execute(null);
            model.OnClickPlusCommand.Execute(null);
            model.OnClickPlusCommand.Execute(null);
            Assert.Equal(2, model.ChargeBackNum);
        }

        [Fact]
        public void ChargeBackSubmitsOnlyAQuantity()
        {
            // IsShowProgress starts false so the test can tell whether submit started work: with a
            // count of 0 it must not, and after one plus it must.
            var model = new ChargeBackOrderModel(o => { }) { Num = 2, IsShowProgress = false };
            model.OnClickSubmitCommand.Execute(null);
            Assert.False(model.IsShowProgress);
            model.OnClickPlusCommand.Execute(null);
            model.OnClickSubmitCommand.Execute(null);
            Assert.True(model.IsShowProgress);
        }

        [Fact]
        public void RefundQuantityAcceptsFullWidthDigits()
        {
            Assert.Equal(12.5, MyTools.ToZenDoubleOrNull("１２.５"));
            // Text with no digits gives null rather than a number or an exception.
            Assert.Null(MyTools.ToZenDoubleOrNull("两个"));
        }

        [Fact]
        public void ReadHandCardCarriesTheKeysTheConsumptionScreenReads()
        {
            // The dictionary must hold the Card data-type key and CardNo and CardUid both set to
            // the rfid. Authority is present with a null value and RoomNo is absent, and
            // ContainsKey versus indexing tells the two cases apart.
            var parameters = new HandCard { rfid = "60012345" }.ToParameters();
            Assert.True(parameters.ContainsKey(TypeEnum.DataType.Card.GetDescription()));
            Assert.Equal("60012345", parameters[TypeEnum.PolymerizationResult.CardNo.ToString()]);
            Assert.Equal("60012345", parameters[TypeEnum.PolymerizationResult.CardUid.ToString()]);
            Assert.Null(parameters[TypeEnum.PolymerizationResult.Authority.ToString()]);
            Assert.False(parameters.ContainsKey(TypeEnum.PolymerizationResult.RoomNo.ToString()));
        }

        [Fact]
        public void SumItemShowsTheServersFields()
        {
            var item = new SumOrderItemViewModel { model = new SumOrderItemModel { name = "啤酒", num = 2, price = 20, unit = "瓶", amount = 40 } };
            Assert.Equal("啤酒", item.ItemName);
            Assert.Equal(40, item.ItemAmount);
        }
    
        [Fact]
        public void ChangedPriceBecomesTheLinesPrice()
        {
            var line = new OrderItemModel { price = 20, num = 3 };
            // With RETAIL_PR zeroed and no calculate type on the line, ACTUAL_PR 15 is expected to
            // be ignored, so ITEM_AMT stays 0.
            line.Obj.RETAIL_PR = 0;
            line.ACTUAL_PR = 15;
            line.setOrderItemPQ();
            Assert.Equal(0, line.ITEM_AMT);
            // Adding calculateType 3 makes ACTUAL_PR the retail price, so ITEM_AMT is 15 × num 3 =
            // 45.
            line.calculateTypeList.Add(new OrderCalculateTypeViewModel { calculateType = 3 });
            line.setOrderItemPQ();
            Assert.Equal(15, line.RETAIL_PR);
            Assert.Equal(45, line.ITEM_AMT);
        }
    }
}
