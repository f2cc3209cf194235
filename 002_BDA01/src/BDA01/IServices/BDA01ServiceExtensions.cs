/*
 * Adapts IBDA01Service and IBBA01Service calls to the result shapes callers use: JSON strings with
 * code or rState, Res<bool> with a message code, DataExecuteResult and JObject. Many methods catch
 * BnException and turn its message into a failure value, so only other exceptions reach the caller
 * or fault the returned task. Task-returning methods run the service call on the thread pool
 * through Task.Run; the rest run on the calling thread. Success usually means the call returned
 * without a BnException; AssignWaiting and UpdateChangeRoom also check a returned bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BDA01.Models;
using BDA01.ViewModels.BacthClock;
using BBA01.IServices;
using BN_Base.Comm;
using BN_Base.Payload;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BDA01.IServices
{
    /// <summary>
    /// Only Error changes the dialog, giving it the title 错误.
    /// </summary>
    public enum MahPopImage
    {
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// DataExecute 的结果: RetCode 0 成功, ResultData 为数据 (JSON)
    /// </summary>
    public class DataExecuteResult
    {
        /// <summary>
        /// An int that defaults to 0, so a result built without setting RetCode counts as success.
        /// </summary>
        public int RetCode { get; set; }
        /// <summary>
        /// The position list as JSON on success; left null on failure.
        /// </summary>
        public JToken ResultData { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// 钟工的职位检查 (checkStaffYakushoku) 的结果: 钟工详情, 不可调整时的消息编码
    /// </summary>
    public class EM_AFI02_STAFF_INFO
    {
        public StaffDetailModel Staff { get; set; }
        /// <summary>
        /// Null when the staff was found; otherwise ML0027 or the server's message.
        /// </summary>
        public string StaffJobDtaiCd { get; set; }
    }

    /// <summary>
    /// 调用方的写法 => IBDA01Service 已声明的成员
    /// </summary>
    public static class BDA01ServiceExtensions
    {
        /// <summary>
        /// 改卡号 (ChangeCardNo): Item2 为 {code, msg}, code "0" 成功
        /// </summary>
        public static Task<Tuple<bool, string>> ChangeCardNoAsync(this IBDA01Service service, string cardId, string staffId, string oldCardNo, string newCardNo, int type)
        {
            return Answer(() => service.ChangeCardNo(new { cardId, staffId, oldCardNo, newCardNo, type }));
        }

        /// <summary>
        /// 改剩余时间 (ChangeLeftTime): Item2 为 {code, msg}, code "0" 成功
        /// </summary>
        public static Task<Tuple<bool, string>> ChangeLeftTimeTask(this IBDA01Service service, string cardId, string staffId, int minutes)
        {
            // The request field is named times and carries the minutes.
            return Answer(() => service.ChangeLeftTime(new { cardId, staffId, times = minutes }));
        }

        /// <summary>
        /// Item1 is true in both branches, so success shows only in code. Example: a BnException
        /// with message X gives (true, {"code":"1","msg":"X"}).
        /// </summary>
        private static Task<Tuple<bool, string>> Answer(Action call)
        {
            // Exceptions other than BnException fault the returned task.
            return Task.Run(() =>
            {
                try
                {
                    call();
                    return Tuple.Create(true, JsonConvert.SerializeObject(new { code = "0", msg = string.Empty }));
                }
                catch (BnException ex)
                {
                    return Tuple.Create(true, JsonConvert.SerializeObject(new { code = "1", msg = ex.Message }));
                }
            });
        }

        /// <summary>
        /// 改牌数 (ChangeRounds): json 为请求; 结果 {rState: "1" 成功 / "0" 失败, KeyCode: 新的牌数, msg}
        /// </summary>
        public static string ChangeRounds(this IBDA01Service service, string json, string sessionId)
        {
            // Parsing happens before the try, so malformed JSON throws a Newtonsoft exception to
            // the caller instead of giving rState "0".
            JObject req = JObject.Parse(json);
            try
            {
                service.ChangeRounds(req);
                // KeyCode echoes the requested RunId: {"RunId":3,"StaffId":"S1"} gives
                // {"rState":"1","KeyCode":3,"msg":""}.
                return JsonConvert.SerializeObject(new { rState = "1", KeyCode = req["RunId"], msg = string.Empty });
            }
            catch (BnException ex)
            {
                return JsonConvert.SerializeObject(new { rState = "0", KeyCode = string.Empty, msg = ex.Message });
            }
        }

        /// <summary>
        /// 改分配的房间 (ChangeAssignRoom), progress 收到进度文字
        /// </summary>
        public static bool BDA01_T008_C(this IBDA01Service service, Action<string> progress, string orderId, string roomNo)
        {
            // No catch here: if ChangeAssignRoom throws, the second progress text is never sent
            // and the exception propagates. Otherwise the result is always true.
            progress("更改中...");
            service.ChangeAssignRoom(new { orderId, roomNo });
            progress("更改成功");
            return true;
        }

        /// <summary>
        /// 按 code 执行: appGetAllPosition => GetJsPositionList
        /// </summary>
        public static Task<DataExecuteResult> DataExecute(this IBDA01Service service, object req)
        {
            return Task.Run(() =>
            {
                // A missing code reads as null and leads to the unknown operation result.
                string code = (string)JObject.FromObject(req)["code"];
                if (code != "appGetAllPosition")
                {
                    return new DataExecuteResult { RetCode = 1, Message = "未知的操作: " + code };
                }
                try
                {
                    // req is passed on whole, code included; a null list becomes an empty JSON
                    // array, with RetCode left at 0.
                    return new DataExecuteResult { ResultData = JToken.FromObject(service.GetJsPositionList(req) ?? new List<JsPositionModel>()) };
                }
                catch (BnException ex)
                {
                    return new DataExecuteResult { RetCode = 1, Message = ex.Message };
                }
            });
        }

        /// <summary>
        /// 批量操作 (BatchClock 的 type)
        /// </summary>
        public static List<OperTypeViewModel> BatchClockTypes => new List<OperTypeViewModel>
        {
            new OperTypeViewModel { type = 1, typeName = "批量补卡" },
            new OperTypeViewModel { type = 2, typeName = "批量回钟" },
            new OperTypeViewModel { type = 3, typeName = "批量加班" },
            new OperTypeViewModel { type = 4, typeName = "批量临时休息" },
            new OperTypeViewModel { type = 5, typeName = "批量下班" },
            new OperTypeViewModel { type = 6, typeName = "批量未打卡下班" },
        };

        /// <summary>
        /// 对多个钟工 (工号) 执行批量操作 type (BatchClockTypes)
        /// </summary>
        public static void BatchClock(this IBDA01Service service, int type, List<string> staffNos)
        {
            // staffNos must be non-null; an empty list is rejected before any request is sent.
            if (staffNos.Count == 0)
            {
                throw new BnException("请输入工号");
            }
            var req = new { staffNos };
            // The numbers match BatchClockTypes, from 1 (批量补卡) to 6 (批量未打卡下班), and each sends the
            // same {staffNos} body.
            switch (type)
            {
                case 1: service.BatchPunchRecord(req); break;
                case 2: service.BatchBackWork(req); break;
                case 3: service.BatchWorkOvertime(req); break;
                case 4: service.BatchTempLeave(req); break;
                case 5: service.BatchLeaveWork(req); break;
                case 6: service.BatchAfkWork(req); break;
                default: throw new BnException("未知的批量操作: " + type);
            }
        }

        /// <summary>
        /// 请求的参数 (键值对 => body)
        /// </summary>
        public static Dictionary<string, string> RenderData(this IBDA01Service service, KeyValuePair<string, string>[] data)
        {
            // Duplicate keys make ToDictionary throw ArgumentException.
            return data.ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// 分配等候的单 (AssignOrder): 结果 {msg: "success" 或服务器的提示}
        /// </summary>
        public static Task<JObject> AssignWaiting(this IBDA01Service service, Dictionary<string, object> param)
        {
            return Task.Run(() =>
            {
                try
                {
                    // A false return becomes 分配失败, so callers only need to compare msg with
                    // "success".
                    return new JObject { ["msg"] = service.AssignOrder(param) ? "success" : "分配失败" };
                }
                catch (BnException ex)
                {
                    return new JObject { ["msg"] = ex.Message };
                }
            });
        }

        /// <summary>
        /// 钟工可服务的项目 (GetStaffInfoByStaffNoOrStaffUid 的 serverItem), 交给 callback
        /// </summary>
        public static void GetServerItemList(this IBDA01Service service, string staffNo, Action<List<ServerItemModel>> callback)
        {
            List<ServerItemModel> items;
            try
            {
                // A null response or a null serverItem both end as an empty list.
                items = service.GetStaffInfoByStaffNoOrStaffUid(new { staffNo })?.serverItem;
            }
            catch (BnException ex)
            {
                // Shown through Util.ShowMessage, which moves to the UI thread; the callback still
                // runs, with an empty list.
                BDA01.Common.Util.ShowMessage(ex.Message);
                items = null;
            }
            // The callback runs on the calling thread and never receives null.
            callback(items ?? new List<ServerItemModel>());
        }

        /// <summary>
        /// 工号是在册的钟工 (GetStaffInfoByStaffNoOrStaffUid)
        /// </summary>
        public static Task<Res<bool>> checkStaff(this IBDA01Service service, string staffNo)
        {
            return Task.Run(() =>
            {
                // With checkStaffYakushoku below, body is set on every path, so reading Item2 does
                // not depend on success.
                Res<Tuple<bool, EM_AFI02_STAFF_INFO>> res = service.checkStaffYakushoku(staffNo, null);
                return new Res<bool> { isSucceed = res.isSucceed, body = res.isSucceed, messageCode = res.body.Item2.StaffJobDtaiCd };
            });
        }

        /// <summary>
        /// 钟工 (工号, 工种) 的详情; 无此人 ML0027, 服务器拒绝时为其提示
        /// </summary>
        public static Res<Tuple<bool, EM_AFI02_STAFF_INFO>> checkStaffYakushoku(this IBDA01Service service, string staffNo, string typeId)
        {
            var info = new EM_AFI02_STAFF_INFO();
            try
            {
                info.Staff = service.GetStaffInfoByStaffNoOrStaffUid(new { staffNo, typeId })?.staffInfo;
                // Found: code null. Not found: ML0027. Server error: the BnException message, with
                // Staff still null.
                info.StaffJobDtaiCd = info.Staff == null ? "ML0027" : null;
            }
            catch (BnException ex)
            {
                info.StaffJobDtaiCd = ex.Message;
            }
            // isSucceed and Item1 both mean Staff is non-null; an unknown number gives (false,
            // info) with messageCode ML0027.
            bool found = info.Staff != null;
            return new Res<Tuple<bool, EM_AFI02_STAFF_INFO>> { isSucceed = found, body = Tuple.Create(found, info), messageCode = info.StaffJobDtaiCd };
        }

        /// <summary>
        /// 调整钟工的位置 (ChangePosition): 输入的职位; 失败 ML0004
        /// </summary>
        public static Res<bool> updateChangeStaff(this IBDA01Service service, string staffNo, string position)
        {
            // isSucceed is true when ChangePosition does not throw; a BnException with an empty
            // message is reported as ML0004.
            return Result(() => service.ChangePosition(new { staffNo, position }), "ML0004");
        }

        /// <summary>
        /// 换房 (IBBA01Service.ChangeRoom): 失败时消息编码为 EL0002 或服务器的提示
        /// </summary>
        public static Res<bool> UpdateChangeRoom(this IBBA01Service service, string oldRoomNo, string newRoomNo)
        {
            bool changed = false;
            // changed captures ChangeRoom's bool from inside the lambda, since Result only takes
            // an Action.
            Res<bool> res = Result(() => changed = service.ChangeRoom(new { roomNo = oldRoomNo, toRoomNo = newRoomNo }), "EL0002");
            // A call that returns false without throwing becomes a result whose messageCode is
            // EL0002 and whose isSucceed is not set.
            return res.isSucceed && !changed ? new Res<bool> { messageCode = "EL0002" } : res;
        }

        private static Res<bool> Result(Action call, string failCode)
        {
            try
            {
                call();
                return new Res<bool> { isSucceed = true, body = true };
            }
            catch (BnException ex)
            {
                // The server text is used first; failCode is only the fallback for an empty
                // message.
                return new Res<bool> { messageCode = string.IsNullOrEmpty(ex.Message) ? failCode : ex.Message };
            }
        }

        /// <summary>
        /// 提示框 (MessageBoxDlg)
        /// </summary>
        public static void MahPop(this IBDA01Service service, string msg, MahPopImage icon = MahPopImage.Information)
        {
            // Warning and Information both get the 提示 title; only Error gets 错误.
            MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, icon == MahPopImage.Error ? "错误" : "提示", System.Windows.MessageBoxButton.OK);
        }
    }
}
