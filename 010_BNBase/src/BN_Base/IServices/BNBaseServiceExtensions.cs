/*
 * Adds wrappers to IBNBaseService that pack arguments into anonymous request objects, pick single
 * values out of replies and turn BnException into return values. Some wrappers run the call inside
 * Task.Run. Callback hands list replies to the caller's callback as a dictionary holding success
 * and either data or msg. IsDepositOffLine reads its system setting through GetSystemSetting,
 * which queries GetSysCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Comm;
using BN_Base.Dto;
using BN_Base.Model;
using BN_Base.Model.LockerAndDoorModel;
using BN_Base.Net;
using BN_Utils;
using BN_Utils.Log;
using BN_Utils.Utils.HandCard;

namespace BN_Base.IServices
{
    /// <summary>
    /// 调用方的写法 => IBNBaseService 已声明的成员
    /// </summary>
    public static class BNBaseServiceExtensions
    {
        /// <summary>
        /// 系统设置 code 的值 (GetSysCode)
        /// </summary>
        public static string GetSystemSetting(this IBNBaseService service, string code)
        {
            // Picks the entry whose code matches exactly; a null reply, no match or null vals all
            // give the empty string.
            return service.GetSysCode(new { code })?.FirstOrDefault(c => c.code == code)?.vals ?? string.Empty;
        }

        /// <summary>
        /// 显示系统错误
        /// </summary>
        public static void ShowSysErr(this IBNBaseService service, string msg)
        {
            AppInvoke.BnEventInvokeAuto(() => AppInvoke.BnErrInvoke(service, msg));
        }

        /// <summary>
        /// 写卡用的执行体: 该类型的手牌
        /// </summary>
        public static IHandCardExecute CreateHandCardExecute(this IBNBaseService service, string handType, HandCardInfoModel handCardInfo)
        {
            // Changes the passed model and returns that same instance, so the caller's object now
            // carries the new HandType.
            handCardInfo.HandType = handType;
            return handCardInfo;
        }
            /// <summary>
        /// 授权员验证 (LoginMod): "auth" 是否通过, "ReturnValue" 未通过的原因
        /// </summary>
        public static Dictionary<string, object> RightCodeNoLogText(this IBNBaseService service, Dictionary<string, object> req)
        {
            try
            {
                // Any non-null LoginMod reply counts as passed, and a BnException becomes auth
                // false with its message as ReturnValue. Other exceptions propagate.
                return new Dictionary<string, object> { { "auth", service.LoginMod(req) != null }, { "ReturnValue", null } };
            }
            catch (BnException ex)
            {
                return new Dictionary<string, object> { { "auth", false }, { "ReturnValue", ex.Message } };
            }
        }

        /// <summary>
        /// 员工卡 (RFIDNum) 的员工 (GetStaffInfoByStaffNoOrStaffUid)
        /// </summary>
        public static JSStaffDetail StaffCard(this IBNBaseService service, Dictionary<string, object> req)
        {
            return service.GetStaffInfoByStaffNoOrStaffUid(req);
        }

        /// <summary>
        /// 转账记录 (GetTransLog): 按日期, 操作员, 转入/转出卡查询
        /// </summary>
        public static Task<List<TransferHisModel>> GetTransferList(this IBNBaseService service, object req)
        {
            // Runs on a thread-pool thread, and a null reply becomes an empty list.
            return Task.Run(() => service.GetTransLog(req) ?? new List<TransferHisModel>());
        }

        /// <summary>
        /// 某类 (0 储物柜, 1 门) 的柜门状态 (GetHardCardsStatus)
        /// </summary>
        public static LockerListModel GetLockers(this IBNBaseService service, int type)
        {
            var status = service.GetHardCardsStatus();
            // Filters the reply's Values by type; for example, type 1 keeps only entries whose
            // type is 1. A null reply gives an empty Items list, not null.
            return new LockerListModel { Items = status == null ? new List<LockerModel>() : status.Values.Where(l => l.type == type).ToList() };
        }

        /// <summary>
        /// 工号的员工 (GetStaffList)
        /// </summary>
        public static StaffSearchModel GetStaffInfoByStaffNoFromSWCTempStaff(this IBNBaseService service, string staffNo)
        {
            // Takes the first match; a null reply, a null stafflist or an empty list gives null.
            return service.GetStaffList(new { staffNo })?.stafflist?.FirstOrDefault();
        }

        /// <summary>
        /// 记录打印的通知单, 返回打印记录号
        /// </summary>
        public static string InsertIntoTb_NotificationRecord(this IBNBaseService service, List<NotificationModel> notifications)
        {
            // Posts through NetUtil to the bnbase/insertintotb_notificationrecord path rather than
            // through the service instance, and returns the reply read as a string.
            return NetUtil.httpRequest<string>("bnbase/insertintotb_notificationrecord", HttpType.Post, notifications);
        }

        /// <summary>
        /// 服务项目大类 (GetJsServiceItemTypeList): callback 收到 success, data (大类列表) 或 msg
        /// </summary>
        public static void GetJsServiceItemTypeList(this IBNBaseService service, Action<dynamic> callback)
        {
            // A null reply still reports success, with an empty data list.
            Callback(() => service.GetJsServiceItemTypeList(null)?.typeList, callback);
        }

        /// <summary>
        /// 大类 typeId 的服务项目 (GetJsServiceItemList): callback 收到 success, data (项目列表) 或 msg
        /// </summary>
        public static void GetJsServiceItemList(this IBNBaseService service, string typeId, Action<dynamic> callback)
        {
            Callback(() => service.GetJsServiceItemList(new { typeId })?.typeList, callback);
        }

        /// <summary>
        /// 手牌押金记录 (GetHandDepositList): 单号, 手牌号, 日期范围
        /// </summary>
        public static Task<HandDepositRes> HandDepositHisResList(this IBNBaseService service, string depoNo, string cardNo, string startDate, string endDate)
        {
            // Runs on the thread pool; unlike RevokeHandDeposit, a BnException here faults the
            // Task instead of being converted.
            return Task.Run(() => service.GetHandDepositList(new { depoNo, cardNo, startDate, endDate }));
        }

        /// <summary>
        /// 记一笔作业 (InsertJobInfo): 作业号, 操作类型, 操作员, 程序
        /// </summary>
        public static bool InsertJobInfo(this IBNBaseService service, string jobId, string operCode, string operId, string program)
        {
            // Returns whatever the service's InsertJobInfo reports, and catches no exceptions
            // here.
            return service.InsertJobInfo(new { jobId, operCode, operId, program });
        }

        /// <summary>
        /// 撤销一笔手牌押金 (RevokeHandDeposit): success, 未成功时 message 为原因
        /// </summary>
        public static Task<(bool success, string message)> RevokeHandDeposit(this IBNBaseService service, string cardNo, string userId, string depoNo, decimal depoAmount, List<KfDepositPayListModel> payList, string operCode, decimal depoCoin, string operId, string machineNo)
        {
            return Task.Run(() =>
            {
                try
                {
                    service.RevokeHandDeposit(new { cardNo, userId, depoNo, depoAmount, payList, operCode, depoCoin, operId, machineNo });
                    // On success the message is null; the cast gives the tuple element its string
                    // type.
                    return (true, (string)null);
                }
                catch (BnException ex)
                {
                    return (false, ex.Message);
                }
            });
        }

        /// <summary>
        /// 离线押金转在线 (DepositHistoryTransfer): 服务端拒绝时为 false
        /// </summary>
        public static bool DepositHistoryTransfer(this IBNBaseService service, string operCode, string cardNo, string depoNo)
        {
            try
            {
                // A BnException is logged with the deposit number and turned into false.
                return service.DepositHistoryTransfer(new { operCode, cardNo, depoNo });
            }
            catch (BnException ex)
            {
                LogHelper.Error("离线转在线 " + depoNo, ex);
                return false;
            }
        }

        /// <summary>
        /// 押金是否离线存放 (系统设置 IsDepositOffLine 为 1)
        /// </summary>
        public static bool IsDepositOffLine(this IBNBaseService service)
        {
            // Compares exactly with "1"; an unset setting comes back as "" and counts as online.
            return service.GetSystemSetting("IsDepositOffLine") == "1";
        }

        /// <summary>
        /// Builds the dictionary the callback receives: success true with data that is never null,
        /// or success false with the BnException's message. Other exceptions from request propagate
        /// before callback runs. callback runs outside the try, so an exception it throws is not
        /// caught here.
        /// </summary>
        private static void Callback<T>(Func<List<T>> request, Action<dynamic> callback)
        {
            Dictionary<string, object> result;
            try
            {
                result = new Dictionary<string, object> { { "success", true }, { "data", request() ?? new List<T>() } };
            }
            catch (BnException ex)
            {
                result = new Dictionary<string, object> { { "success", false }, { "msg", ex.Message } };
            }
            callback(result);
        }
    }
}
