/*
 * Tests the hand-card UID page and ticket-type printing against a TestServer, which records each
 * request and answers with a JSON envelope. Cards mixes card types and statuses in unsorted order.
 * This lets the tests check that only hand cards reach the list, sorted by card number, with _Id
 * and status mapped. HandUidPage builds the page without its constructor. Every test opens a
 * TestServer before HandUidPage runs, because InitData requests the card list from the URL the
 * server installs.
 */
using System.Linq;
using System.Runtime.Serialization;
using BAA00.Services;
using BN_SAAS.Tests;
using BN_Utils.Models;
using SystemConfigure.Models;
using SystemConfigure.ViewModels.SetHandCard;
using SystemConfigure.ViewModels.TicketPrint;
using Xunit;

namespace BN_SAAS.Tests.P016
{
    public class SystemConfigureTests
    {
        /// <summary>
        /// E3 is listed before E1 to show the sorting by CardNo. E1's status 2 is the one the tests
        /// expect to show as Lost.
        /// </summary>
        private static readonly object Cards = new[]
        {
            new { _Id = "E3", CardNo = "A003", CardName = "手牌3", CardType = (int)CardTypeENUM.HandCard, CardStatus = 0 },
            new { _Id = "M1", CardNo = "A000", CardName = "管理卡", CardType = (int)CardTypeENUM.ManageCard, CardStatus = 0 },
            new { _Id = "E1", CardNo = "A001", CardName = "手牌1", CardType = (int)CardTypeENUM.HandCard, CardStatus = 2 },
            new { _Id = "S1", CardNo = "S001", CardName = "员工卡", CardType = (int)CardTypeENUM.StaffCard, CardStatus = 0 },
            new { _Id = "T1", CardNo = "A002", CardName = "终端卡", CardType = (int)CardTypeENUM.TerminalCard, CardStatus = 0 }
        };

        /// <summary>
        /// The hand-card UID page as its constructor builds it (a BAA00Service, then InitData); the
        /// constructor itself is skipped because its field initialisers read WPF's Visibility.
        /// </summary>
        private static SetHandUidViewModel HandUidPage()
        {
            var vm = (SetHandUidViewModel)FormatterServices.GetUninitializedObject(typeof(SetHandUidViewModel));
            vm.baa00Service = new BAA00Service();
            vm.InitData();
            return vm;
        }

        [Fact]
        public void HandCardUidsAreListedByCardNoWithoutManageTerminalAndStaffCards()
        {
            // Returns(Cards) answers every path with the Cards array as the envelope data.
            using (var server = new TestServer().Returns(Cards))
            {
                var vm = HandUidPage();
                // Path also asserts that InitData sent exactly one request.
                Assert.Equal("baa00/getcarduids", server.Path);
                Assert.Equal(new[] { "A001", "A003" }, vm.SourceHandCards.Select(c => c.CardNo));
                // A card's Rfid is taken from its _Id.
                Assert.Equal("E1", vm.SourceHandCards[0].Rfid);
                Assert.Equal("Lost", vm.SourceHandCards[0].Status);
            }
        }

        [Fact]
        public void SearchFindsACardByNumberOrName()
        {
            using (new TestServer().Returns(Cards))
            {
                var vm = HandUidPage();
                // The search is by name. A match narrows the list to that card and puts its card
                // number in the input.
                vm.InputCardNo = "手牌3";
                vm.OnSubmitInputCommand.Execute(null);
                Assert.Equal(new[] { "A003" }, vm.SourceHandCards.Select(c => c.CardNo));
                Assert.Equal("A003", vm.InputCardNo);

                // a staff card is not among the hand cards: the full list stays and the input is cleared
                vm.InputCardNo = "S001";
                vm.OnSubmitInputCommand.Execute(null);
                Assert.Equal(2, vm.SourceHandCards.Count);
                Assert.Equal("", vm.InputCardNo);
                Assert.Null(vm.SelectItem);
            }
        }

        [Fact]
        public void NoCardsFromTheServerIsAnEmptyList()
        {
            // The default answer is a success envelope with null data; the page still ends up with
            // an empty list rather than null.
            using (new TestServer())
            {
                Assert.Empty(HandUidPage().SourceHandCards);
            }
        }

        [Fact]
        public void PrintingATicketTypeAsksTheServerToPrintIt()
        {
            using (var server = new TestServer())
            {
                var ticket = new TicketTypeViewModel(null, new TicketTypeModel { Id = "T9", lx = 1 });
                ticket.OnPrintCommand.Execute(null);
                Assert.Equal("ticket/printTicket", server.Path);
                // Body holds the request's JSON; its id field carries the ticket model's Id.
                Assert.Equal("T9", (string)server.Body["id"]);
            }
        }

        [Fact]
        public void ARefusedPrintIsShownOnTheTicket()
        {
            // A non-success code makes the command put the envelope's msg into ErrMessage.
            using (new TestServer { Answer = path => TestServer.Envelope(null, "1001", "打印机未连接") })
            {
                var ticket = new TicketTypeViewModel(null, new TicketTypeModel { Id = "T9", lx = 1 });
                ticket.OnPrintCommand.Execute(null);
                Assert.Equal("打印机未连接", ticket.ErrMessage);
            }
        }
    }
}
