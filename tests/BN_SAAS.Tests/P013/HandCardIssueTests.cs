/*
 * Checks manual card opening and the special card type lookup of BAA01Service. BatchHardCardsAsync
 * turns the request into a cardinfo array with one entry per card id and the person's name as
 * remark, then reports the envelope's code and message. ChangeSpecialCardTypeAsync with
 * get_giftCardNo reads the card and echoes the chosen special type. When no data comes back, it
 * reports the card as not maintained.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DRAROTRA.Dto.request;
using DRAROTRA.IServices;
using DRAROTRA.Models.WebModels;
using Xunit;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace BN_SAAS.Tests.P013
{
    public class HandCardIssueTests
    {
        private readonly IBAA01Service service = new BAA01Service();

        [Fact]
        public async Task ManualOpenRegistersTheEnteredCardsForThePerson()
        {
            using (var server = new TestServer().Returns(new { flg = true }))
            {
                // BookName is not posted as its own field; it is copied into every cardinfo
                // entry's remark.
                var result = await service.BatchHardCardsAsync(new BatchHardCardsReq { BookName = "张三", CardIDList = new List<string> { "A018", "A019" }, CardStatusInfo = 1 });

                Assert.Equal("baa01/batchhandcards", server.Path);
                Assert.Equal("A019", (string)server.Body["cardinfo"][1]["id"]);
                Assert.Equal("张三", (string)server.Body["cardinfo"][0]["remark"]);
                Assert.Null(server.Body["BookName"]);
                // Code 0 means the batch was accepted.
                Assert.Equal(0, result.Code);
            }
        }

        [Fact]
        public async Task ManualOpenRefusedGivesTheServersMessage()
        {
            using (var server = new TestServer())
            {
                server.Answer = path => TestServer.Envelope(null, "4002", "手牌已被使用");

                // The batch is posted even without a BookName. The 4002 refusal comes back as a
                // non-zero Code with the server's message in Msg.
                var result = await service.BatchHardCardsAsync(new BatchHardCardsReq { CardIDList = new List<string> { "A018" } });

                Assert.NotEqual(0, result.Code);
                Assert.Equal("手牌已被使用", result.Msg);
            }
        }

        [Fact]
        public async Task SpecialCardTypeIssuesTheScannedCardWithTheChosenType()
        {
            using (var server = new TestServer().Returns(new { id = "7", cardno = "A018", type = 3 }))
            {
                // The reply holds only id, cardno and type, so special_type in the result is
                // carried over from the request.
                var result = await service.ChangeSpecialCardTypeAsync(new SpecialCardTypeModel_Request { method_type = "get_giftCardNo", card_no = "A018", special_type = "S2" });

                Assert.Equal("baa01/gethardinfo", server.Path);
                Assert.Equal("A018", (string)server.Body["cardno"]);
                Assert.True(result.result_code);
                Assert.Equal("S2", result.special_type);
            }
        }

        [Fact]
        public async Task SpecialCardTypeOfAnUnknownCardIsNotMaintained()
        {
            // A reply with null data is treated as an unknown card, and result_code is false.
            using (new TestServer().Returns(null))
            {
                var result = await service.ChangeSpecialCardTypeAsync(new SpecialCardTypeModel_Request { method_type = "get_giftCardNo", card_no = "X1" });

                Assert.False(result.result_code);
                Assert.Equal("not maintain", result.error_name);
            }
        }
    }
}
