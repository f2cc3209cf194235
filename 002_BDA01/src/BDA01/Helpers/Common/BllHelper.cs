/*
 * Maps Do.ashx-style requests onto service calls. The action name is taken from the URL, and the
 * form-encoded post body is parsed into a dictionary. The matching IBDA01Service method then runs
 * on a thread-pool task, and its bool result becomes the returned Task's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BDA01.IServices;
using BN_Base.Comm;

namespace BDA01.Helpers.Common
{
    /// <summary>
    /// Do.ashx?action=… 的业务 => IBDA01Service: DeleteJsOnWaitingRecord (id) → CancelServer,
    /// UpdateJsOnIndex (jOnId, jOnIndex) → ChangeOrder
    /// </summary>
    public static class BllHelper
    {
        /// <summary>
        /// A settable static, so any replacement affects every later DoBusiness call.
        /// </summary>
        public static IBDA01Service Service { get; set; } = new IServices.BDA01Service.BDA01Service();

        public static Task<bool> DoBusiness(bool isPost, string url, string postData)
        {
            // Takes everything after the first "action=". For "Do.ashx?action=UpdateJsOnIndex" the
            // action is "UpdateJsOnIndex". Any later query parameters would stay part of the name.
            string action = url.Substring(url.IndexOf("action=", StringComparison.Ordinal) + "action=".Length);
            // Splits "jOnId=7&jOnIndex=2" into {jOnId:"7", jOnIndex:"2"}, splitting only at the
            // first '='. A pair without '=' gets an empty value. A repeated key makes ToDictionary
            // throw ArgumentException.
            Dictionary<string, string> data = postData.Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : string.Empty);
            switch (action)
            {
                case "DeleteJsOnWaitingRecord":
                    return Task.Run(() => Service.CancelServer(new { orderId = data["id"] }));
                case "UpdateJsOnIndex":
                    // A missing key throws KeyNotFoundException, and a non-integer jOnIndex makes
                    // int.Parse throw FormatException.
                    return Task.Run(() => Service.ChangeOrder(new { orderId = data["jOnId"], index = int.Parse(data["jOnIndex"]) }));
                default:
                    // An unknown action throws straight away, so the caller gets the exception
                    // before any Task exists.
                    throw new BnException("未知的业务: " + action);
            }
        }
    }
}
