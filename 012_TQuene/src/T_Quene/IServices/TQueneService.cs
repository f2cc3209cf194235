/*
 * Implements the queue service by posting to tquene endpoints through NetUtil. The option and
 * evaluation calls run synchronously on the caller's thread. The device status query runs on the
 * thread pool and returns a ResultDto instead of throwing when it gets a BnException.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BN_Base.Comm;
using BN_Base.Net;
using T_Quene.Dto;
using ToCheckoutUtil;

namespace T_Quene.IServices
{
    public class TQueneService : ITQueneService
    {
        /// <summary>
        /// Plain property: nothing in this class fills it, so it holds whatever the caller
        /// assigned.
        /// </summary>
        public ObservableCollection<AssessInfoDto> AllList { get; set; }

        public ObservableCollection<AssessInfoDto> GetAdminsList()
        {
            return NetUtil.httpRequest<ObservableCollection<AssessInfoDto>>("tquene/getadminslist", HttpType.Post, null);
        }

        public void AssessStaffItemOrders(object req)
        {
            // The server's response is not read, so only an exception signals failure.
            NetUtil.httpRequest("tquene/assessstaffitemorders", HttpType.Post, req);
        }

        /// <summary>
        /// 服务端应答时为 SUCCESS, 状态为其 data (无 data 为 NORMAL); 无应答或拒绝时为 FAIL, message 为原因
        /// </summary>
        public Task<ResultDto<DeviceStatusCode>> QueryDeviceStatusAsync()
        {
            // Task.Run keeps the blocking HTTP call off the calling thread. Exceptions other than
            // BnException fault the returned task rather than producing a FAIL result.
            return Task.Run(() =>
            {
                try
                {
                    DeviceStatusCode? status = NetUtil.httpRequest<DeviceStatusCode?>("tquene/querydevicestatus", HttpType.Post, null);
                    // A null body from the server is read as NORMAL, so a reply without data still
                    // reports a working device.
                    return new ResultDto<DeviceStatusCode> { flag = ResultCodeEnum.SUCCESS, datas = status ?? DeviceStatusCode.NORMAL };
                }
                catch (BnException ex)
                {
                    return new ResultDto<DeviceStatusCode> { flag = ResultCodeEnum.FAIL, message = ex.Message };
                }
            });
        }
    }
}
