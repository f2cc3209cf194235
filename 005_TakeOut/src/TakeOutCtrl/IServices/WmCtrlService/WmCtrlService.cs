/*
 * Forwards take-out settlement and order confirmation to WmCtrlProxyService, first casting each
 * untyped request to the request type it expects.
 */
using TakeOutCtrl.Dto;

namespace TakeOutCtrl.IServices.WmCtrlService
{
    public class WmCtrlService : IWmCtrlService
    {
        /// <summary>
        /// 结账
        /// </summary>
        /// <param name="req">结账请求参数</param>
        /// <returns>请求响应</returns>
        public object SettleAccount(object req)
        {
            // 调用通用的账单结账
            WmSettleAccountReq settleAccountReq = req as WmSettleAccountReq ?? new WmSettleAccountReq();
            // A null or wrongly typed req is not rejected: the line above swaps in an empty
            // WmSettleAccountReq, so the proxy always receives a non-null request.
            return WmCtrlProxyService.WeiMiSettleAccount(settleAccountReq);
        }


        /// <summary>
        /// 微米确认下单
        /// </summary>
        /// <param name="req">下单请求参数</param>
        /// <returns>请求响应</returns>
        public string ConfirmOrder(object req)
        {
            WmConfirmOrderReq confirmOrderReq = req as WmConfirmOrderReq ?? new WmConfirmOrderReq();
            return WmCtrlProxyService.WeiMiConfirmOrder(confirmOrderReq);
        }
    }
}
