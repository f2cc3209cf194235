/*
 * Loads the payment methods from the member service on first successful demand, keeps them in a
 * process-wide singleton, and then runs the caller's ok or fail callback.
 */
using System;
using System.Collections.Generic;
using BN_Base.Comm;
using BN_Utils;
using MemberCtrl.IServices;
using MemberCtrl.Models;

namespace MemberCtrl.Services
{
    /// <summary>
    /// 支付方式的缓存 (IMemberService.GetPaymentMethods)
    /// </summary>
    public class DataService
    {
        private static readonly DataService instance = new DataService();

        public static DataService getInstance()
        {
            return instance;
        }

        public IMemberService Service { get; set; } = new IServices.MemberService.MemberService();

        /// <summary>
        /// 已读取的支付方式
        /// </summary>
        public List<PayMethodModel> PayWayDto { get; private set; }

        /// <summary>
        /// 支付方式已读取 (或现在读取成功) 时执行 ok, 否则 fail
        /// </summary>
        public void IsGetPayWayDto(Action ok, Action fail)
        {
            // A request is made only while the list is null, so a loaded list is never refreshed
            // and a failed load is retried on the next call.
            if (PayWayDto == null)
            {
                try
                {
                    PayWayDto = Service.GetPaymentMethods(null);
                }
                catch (BnException ex)
                {
                    // A BnException is logged and swallowed so that fail runs; other exception
                    // types reach the caller.
                    LogHelper.Error("支付方式读取失败", ex);
                }
            }
            (PayWayDto != null ? ok : fail)();
        }
    }
}
