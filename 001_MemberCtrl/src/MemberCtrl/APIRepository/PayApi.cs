/*
 * Holds the small pieces a member payment screen uses: payment-type codes, board status codes, a
 * title lookup, a process-wide key/value cache and a short UI-pumping wait. DaoApi is the payment
 * entry point. It writes the pay type into the request dictionary and then calls either
 * RechargeCard or SaleCard, chosen by the request's scene. It uses the static Service unless a
 * service is passed in. PanelTitle maps the same payment-type codes to screen titles, and
 * CommonMemoryCache is one shared instance whose entries last for the life of the process.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using MemberCtrl.Dto;
using MemberCtrl.IServices;

namespace MemberCtrl.APIRepository
{
    /// <summary>
    /// 支付方式 (付款码的种类)
    /// </summary>
    public static class GlobalsEnum_Payment
    {
        /// <summary>
        /// Payment-type codes; the same values choose the title in PanelTitle and are written to
        /// the request's "payType" by DaoApi.Pay.
        /// </summary>
        public const int com_wx = 3;
        public const int com_zfb = 4;
    }

    /// <summary>
    /// 支付界面的提示种类
    /// </summary>
    public enum MessageBoardStatusCode
    {
        Paying,
        PayingCancel,
        PayingError,
        OprCardWarrning
    }

    /// <summary>
    /// 会员售卡/充值的收款: 请求 req 的 "scene" 为 "sale" 或 "recharge", 付款码在 "code"
    /// </summary>
    public static class DaoApi
    {
        public const string SCENE = "scene";
        public const string SCENE_SALE = "sale";
        public const string SCENE_RECHARGE = "recharge";

        /// <summary>
        /// Shared default service for the two-argument Pay; replacing it changes what every such
        /// call reaches.
        /// </summary>
        public static IMemberService Service { get; set; } = new IServices.MemberService.MemberService();

        /// <summary>
        /// 带上支付方式发起售卡 (SaleCard) 或充值 (RechargeCard); 失败时抛出 BnException
        /// </summary>
        public static PayInfoRes Pay(Dictionary<string, object> req, int payType)
        {
            return Pay(Service, req, payType);
        }

        /// <summary>
        /// Whatever the service throws, BnException included, passes through to the caller.
        /// </summary>
        public static PayInfoRes Pay(IMemberService service, Dictionary<string, object> req, int payType)
        {
            // Writes into the caller's own dictionary, overwriting any existing payType, so the
            // dictionary still carries it afterwards.
            req["payType"] = payType;
            // Only a scene equal to the string "recharge" goes to RechargeCard; a missing scene,
            // "sale" or any other value goes to SaleCard. A null result from either becomes an
            // empty PayInfoRes, so callers never get null.
            return req.TryGetValue(SCENE, out object scene) && SCENE_RECHARGE.Equals(scene)
                ? service.RechargeCard(req) ?? new PayInfoRes()
                : service.SaleCard(req) ?? new PayInfoRes();
        }
    }

    /// <summary>
    /// 支付界面的标题
    /// </summary>
    public static class PanelTitle
    {
        public static string GetTitleMemberAtOper(int type)
        {
            switch (type)
            {
                case GlobalsEnum_Payment.com_wx: return "会员 - 微信支付";
                case GlobalsEnum_Payment.com_zfb: return "会员 - 支付宝支付";
                // Any code other than 3 or 4 gets the generic title.
                default: return "会员 - 支付";
            }
        }
    }

    /// <summary>
    /// 进程内的缓存
    /// </summary>
    public class CommonMemoryCache
    {
        /// <summary>
        /// Created once, eagerly; GetIntence always returns this same instance.
        /// </summary>
        private static readonly CommonMemoryCache instance = new CommonMemoryCache();
        private readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

        public static CommonMemoryCache GetIntence()
        {
            return instance;
        }

        public void Set(string key, object value)
        {
            // Adds or replaces; the last write for a key wins.
            values[key] = value;
        }

        public object Get(string key)
        {
            // A missing key and a key stored with null both return null.
            return values.TryGetValue(key, out object value) ? value : null;
        }
    }

    /// <summary>
    /// 等待时处理界面消息
    /// </summary>
    public static class ToolSleep
    {
        public static void wait()
        {
            Thread.Sleep(10);
            // Invoking an empty action at Background priority on the current thread's dispatcher
            // runs a nested message loop until it executes, so queued work of higher priority,
            // such as input and rendering, is processed first; called in a loop, this keeps the
            // window responsive while waiting in 10 ms steps.
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }
    }
}
