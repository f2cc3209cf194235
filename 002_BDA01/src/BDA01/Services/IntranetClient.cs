/*
 * Answers the batch-operation window's requests by calling IBDA01Service directly. Request takes
 * the "body" object out of the request, chooses a branch by action name, and wraps the outcome in
 * a ResponseModel. errorNo is 0 on success and 1 when built by Fail, with the text in
 * glsMessage.finalMessage. RequestModel and ResponseModel give the shape both sides use, and
 * UserContext reads the current store number from Common.storeId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BDA01.IServices;
using BDA01.ResponseModels;
using BN_Base.Comm;
using Newtonsoft.Json.Linq;

namespace BDA01.RequestModels
{
    /// <summary>
    /// 请求: body 为参数
    /// </summary>
    public class RequestModel
    {
        public object body { get; set; }
    }
}

namespace BDA01.ResponseModels
{
    /// <summary>
    /// 结果: errorNo 0 成功, body 为数据, glsMessage 为提示
    /// </summary>
    public class ResponseModel
    {
        public int errorNo { get; set; }
        public dynamic body { get; set; }
        public GlsMessage glsMessage { get; set; } = new GlsMessage();
    }

    public class GlsMessage
    {
        public string finalMessage { get; set; } = string.Empty;
    }
}

namespace BDA01.Services
{
    /// <summary>
    /// 批量操作窗口的业务 => IBDA01Service: OPERBRANCH 本店可做的批量操作 (BatchClockTypes),
    /// QUERY_STAFF (acct / reqStr: 工号, 逗号或空格分隔) 在册的钟工, OPERATOR_ACCOUNT (staffno, operType) → BatchClock
    /// </summary>
    public static class IntranetClient
    {
        public static IBDA01Service Service { get; set; } = new IServices.BDA01Service.BDA01Service();

        public static ResponseModel Request(string action, object req)
        {
            // The request is serialized to JSON and only its "body" property is kept, so every
            // branch below that reads parameters indexes into this token.
            JToken body = JObject.FromObject(req)["body"];
            try
            {
                switch (action)
                {
                    case "OPERBRANCH":
                        return new ResponseModel { body = new { TACCOUNTS_List = BDA01ServiceExtensions.BatchClockTypes } };
                    case "QUERY_STAFF":
                        // acct is read first, and reqStr is used when acct is absent. Only numbers
                        // for which the service returns staffInfo are kept. For example,
                        // "007,999", where only 007 exists, leaves ["007"].
                        List<string> found = StaffNos((string)(body["acct"] ?? body["reqStr"])).Where(no => Service.GetStaffInfoByStaffNoOrStaffUid(new { staffNo = no })?.staffInfo != null).ToList();
                        if (found.Count == 0)
                        {
                            return Fail("无此钟工");
                        }
                        // All found numbers are joined into one comma-separated string and
                        // returned as a single-element list, e.g. ["007,012"].
                        return new ResponseModel { body = new { CustomersList = new List<string> { string.Join(",", found) } } };
                    case "OPERATOR_ACCOUNT":
                        // operType must be numeric text, because int.Parse throws a
                        // FormatException that the BnException handler below does not catch.
                        int type = int.Parse((string)body["operType"]);
                        Service.BatchClock(type, StaffNos((string)body["staffno"]));
                        // When the type is not in BatchClockTypes, name is null and the message is
                        // only "完成".
                        string name = BDA01ServiceExtensions.BatchClockTypes.FirstOrDefault(t => t.type == type)?.typeName;
                        return new ResponseModel { glsMessage = new GlsMessage { finalMessage = name + "完成" } };
                    default:
                        return Fail("未知的业务: " + action);
                }
            }
            catch (BnException ex)
            {
                // Only BnException from the service is turned into an error response.
                return Fail(ex.Message);
            }
        }

        private static List<string> StaffNos(string text)
        {
            // Splits on ASCII comma, full-width comma and space, and drops empty pieces.
            // "A1,,B2，C3 D4" gives four numbers, and null gives an empty list.
            return (text ?? string.Empty).Split(new[] { ',', '，', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static ResponseModel Fail(string msg)
        {
            return new ResponseModel { errorNo = 1, glsMessage = new GlsMessage { finalMessage = msg } };
        }
    }

    /// <summary>
    /// 当前门店 (Common.storeId)
    /// </summary>
    public class UserContext
    {
        public static UserContext instance { get; } = new UserContext();

        public string brchNo => BN_Base.Comm.Common.storeId;
    }
}
