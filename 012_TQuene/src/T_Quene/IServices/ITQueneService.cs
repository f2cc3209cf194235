/*
 * Contract for the queue and evaluation service: the list of evaluation options, loading those
 * options, submitting evaluations, and an asynchronous query of the evaluation device's status.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using T_Quene.Dto;
using ToCheckoutUtil;

namespace T_Quene.IServices
{
    /// <summary>
    /// 排队与服务评价
    /// </summary>
    public interface ITQueneService
    {
        /// <summary>
        /// 评价项目
        /// </summary>
        ObservableCollection<AssessInfoDto> AllList { get; set; }

        /// <summary>
        /// Returns the evaluation options from the server.
        /// </summary>
        ObservableCollection<AssessInfoDto> GetAdminsList();

        /// <summary>
        /// 评价服务单
        /// </summary>
        void AssessStaffItemOrders(object req);

        /// <summary>
        /// 评价器的状态
        /// </summary>
        Task<ResultDto<DeviceStatusCode>> QueryDeviceStatusAsync();
    }
}
