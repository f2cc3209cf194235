/*
 * Tests the queue module's rating flow: the static Assess call, an order row's rate command, and
 * the device-status query that decides whether rating is allowed. The first test registers
 * TQueneService in Container.Instance before calling Assess, which takes no service argument. The
 * row view model instead receives its service directly and builds its options from the service's
 * AllList.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BN_Base.Ioc;
using T_Quene.Dto;
using T_Quene.IServices;
using T_Quene.ViewModels;
using ToCheckoutUtil;
using Xunit;

namespace BN_SAAS.Tests.P012
{
    public class TQueneTests
    {
        [Fact]
        public void Rating_all_services_of_a_card_sends_the_card_and_the_rating()
        {
            Container.Instance.Register<ITQueneService>(() => new TQueneService());
            using (var server = new TestServer())
            {
                Assert.True(EvalOrderViewModel.Assess("A018", "0"));

                Assert.Equal("tquene/assessstaffitemorders", server.Path);
                // Comparing tuples checks the card number and the rating key in one assertion.
                Assert.Equal(("A018", "0"), ((string)server.Body["hardCardNo"], (string)server.Body["key"]));
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "refused") })
            {
                Assert.False(EvalOrderViewModel.Assess("A018", "1"));
            }
        }

        [Fact]
        public void An_order_row_offers_the_ratings_and_rates_its_own_order()
        {
            // Two options are seeded so that the row's list count can be checked and the second
            // option, key "1", can be chosen.
            var service = new TQueneService { AllList = new ObservableCollection<AssessInfoDto> { new AssessInfoDto { key = "0", value = "满意" }, new AssessInfoDto { key = "1", value = "不满意" } } };
            var row = new EvalOrderViewModel(service, new AssessOrderDto { queueId = "Q7", hardCardNo = "A018" });
            using (var server = new TestServer())
            {
                // Executing the command with an AssessInfoDto sends that option's key together
                // with the row's own card number and queueId.
                row.EvalCommand.Execute(row.AssessList[1]);

                Assert.Equal(2, row.AssessList.Count);
                Assert.Equal("tquene/assessstaffitemorders", server.Path);
                Assert.Equal(("A018", "Q7", "1"), ((string)server.Body["hardCardNo"], (string)server.Body["queueId"], (string)server.Body["key"]));
            }
        }

        [Fact]
        public async Task Rating_is_allowed_only_while_the_device_answers_normal()
        {
            // Returns wraps NORMAL in a success envelope, so flag is SUCCESS and datas carries the
            // status back.
            using (var server = new TestServer().Returns(DeviceStatusCode.NORMAL))
            {
                var result = await new TQueneService().QueryDeviceStatusAsync();
                Assert.Equal((ResultCodeEnum.SUCCESS, DeviceStatusCode.NORMAL), (result.flag, result.datas));
                Assert.Equal("tquene/querydevicestatus", server.Path);
            }
            using (var server = new TestServer { Answer = path => TestServer.Envelope(null, "1001", "设备离线") })
            {
                var result = await new TQueneService().QueryDeviceStatusAsync();
                // On failure, flag is FAIL and the envelope's message is placed in result.message.
                Assert.Equal((ResultCodeEnum.FAIL, "设备离线"), (result.flag, result.message));
            }
        }
    }
}
