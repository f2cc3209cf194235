using BN_Base.Net;
using TakeOutCtrl.Dto;

namespace TakeOutCtrl.IServices.WmCtrlService
{
    /// <summary>
    /// 网关 (微米) 的请求
    /// </summary>
    public static class WmCtrlProxyService
    {
        /// <summary>
        /// 结账: 返回 WmSettleAccountRes 的数据
        /// </summary>
        public static object WeiMiSettleAccount(WmSettleAccountReq req)
        {
            // Returns the raw response as object; OpenAccount turns it into WmSettleAccountRes by
            // serializing and parsing it again.
            return NetUtil.httpRequest("takeout/settleaccount", HttpType.Post, req);
        }

        /// <summary>
        /// 确认下单
        /// </summary>
        public static string WeiMiConfirmOrder(WmConfirmOrderReq req)
        {
            // The response is read as a string; ConfirmingOrderViewModel does not use the value.
            return NetUtil.httpRequest<string>("takeout/confirmorder", HttpType.Post, req);
        }
    }
}
