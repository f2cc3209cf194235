/*
 * Wraps IBBA01Service calls for the check-in window into the shapes its view model uses. The list
 * lookups run the service call on a thread-pool task and turn a null reply into an empty list, so
 * their results are never null. The two writes go through Reply, which turns an exception thrown
 * inside into a KfReply with Status 500 and the message, so the task does not fault.
 * GetKfBaseInfoById is synchronous and makes two calls, room detail then room-type summary. It
 * returns null only when the room detail is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BBA01.Models;
using BBA01.ViewModels.KfMode;
using Newtonsoft.Json.Linq;

namespace BBA01.IServices
{
    /// <summary>
    /// 开房入住 (KfViewModel) 对 IBBA01Service 的调用写法 => 接口方法
    /// </summary>
    public static class KfCheckInServiceExtensions
    {
        /// <summary>
        /// 开房的房间: 房间详情 (GetRoomDetail) 与房型 (GetRoomTypeSum)
        /// </summary>
        public static KfBaseInfo GetKfBaseInfoById(this IBBA01Service service, string roomId)
        {
            RoomDetailModel detail = service.GetRoomDetail(new { roomId = roomId });
            // Without a room detail there is no base info, and the room-type summary is never
            // requested.
            if (detail == null)
                return null;
            // ComeTime is the moment of the call. RoomId falls back to the requested id when the
            // detail has none, and a missing summary or type list gives an empty list.
            return new KfBaseInfo
            {
                ComeTime = DateTime.Now,
                BuildingName = detail.floorName,
                RoomTypeList = service.GetRoomTypeSum()?.roomTypeList ?? new List<RoomTypeModel>(),
                RoomId = detail.id ?? roomId,
                GuaranteeId = string.Empty
            };
        }

        /// <summary>
        /// 会员 (GetMemberList)
        /// </summary>
        public static Task<List<KfMemberModel>> KfGetMemberList(this IBBA01Service service, KfMemberModel req)
        {
            // Key, staff and time window are passed as the query fields, and a null reply becomes
            // an empty list.
            return Task.Run(() => service.GetMemberList(new { key = req.MemberKey, staffId = req.StaffId, beginTime = req.BeginTime, endTime = req.EndTime }) ?? new List<KfMemberModel>());
        }

        /// <summary>
        /// 输入的会员卡号: 有此会员时为 true (GetMemberList)
        /// </summary>
        public static Task<bool> MoveStaffType(this IBBA01Service service, KfMemberModel req)
        {
            // Same query as KfGetMemberList but without the time window. The result is true when
            // at least one member matches and false when none does or the reply is null.
            return Task.Run(() => (service.GetMemberList(new { key = req.MemberKey, staffId = req.StaffId }) ?? new List<KfMemberModel>()).Count > 0);
        }

        /// <summary>
        /// 信用住客 (KfGetCreditList)
        /// </summary>
        public static Task<List<KfCreditModel>> KfGetKfCreditList(this IBBA01Service service, KfCreditModel req)
        {
            // ItemName is sent as the search key.
            return Task.Run(() => service.KfGetCreditList(new { key = req.ItemName, staffId = req.StaffId }) ?? new List<KfCreditModel>());
        }

        /// <summary>
        /// 协议客户 (KfGetAngencyList)
        /// </summary>
        public static Task<List<KfAgencyModel>> KfGetKfAgencyList(this IBBA01Service service, KfAgencyModel req)
        {
            // Filters by key, staff, rule and agency state.
            return Task.Run(() => service.KfGetAngencyList(new { key = req.ItemName, staffId = req.StaffId, ruleId = req.RuleId, state = req.AgencyState }) ?? new List<KfAgencyModel>());
        }

        /// <summary>
        /// 担保费核算 (KfCheckGuarantee); Status 为服务端的 status
        /// </summary>
        public static Task<KfReply<KfGuaranteeRes>> KfGuaranteeAmt(this IBBA01Service service, object req)
        {
            return Task.Run(() => Reply(() =>
            {
                // A null reply is replaced by a result with status 201, so the copy below never
                // dereferences null. Msg then stays null.
                KfGuaranteeRes res = service.KfCheckGuarantee(req) ?? new KfGuaranteeRes { status = 201 };
                // Status and Msg are copied from the service result, and the whole result is kept
                // as Data.
                return new KfReply<KfGuaranteeRes> { Status = res.status, Msg = res.msg, Data = res };
            }));
        }

        /// <summary>
        /// 开房入住 (KfEnterRoom): 订单与各房间; 入住的房间为小票行
        /// </summary>
        public static Task<KfReply<KfCheckInRes>> KfComeInCheckIn(this IBBA01Service service, object order, List<dynamic> rooms)
        {
            return Task.Run(() => Reply(() =>
            {
                // Order and rooms are posted in one call. The same rooms list is read again below,
                // so it must not be null.
                List<KfEntryInfoModel> entries = service.KfEnterRoom(new { order = order, rooms = rooms }) ?? new List<KfEntryInfoModel>();
                // Each room object is turned into a JObject and read by property name, and a
                // missing name gives null text. A missing or null DepositAmount prints 0, so a
                // room with DepositAmount 300 prints 300. A value that cannot be cast throws, and
                // Reply reports it as status 500.
                var lines = rooms.Select(r => JObject.FromObject(r)).Select(r => new KfRoomInfoPrint
                {
                    RoomNo = (string)r["RoomName"],
                    RoomTypeName = (string)r["RoomTypeName"],
                    ComeTime = (string)r["ComeInTime"],
                    LeaveTime = (string)r["OrderExptLeave"],
                    Price = (double?)r["DepositAmount"] ?? 0
                }).ToList();
                // Status is 200 whenever no exception occurs. RoomNo is the first entry's code,
                // else the first printed room's number, else null.
                return new KfReply<KfCheckInRes>
                {
                    Status = 200,
                    Data = new KfCheckInRes { RoomNo = entries.FirstOrDefault()?.code ?? lines.FirstOrDefault()?.RoomNo, KfRoomInfoPrint = lines, EntryList = entries }
                };
            }));
        }

        /// <summary>
        /// Runs call and converts any exception into a reply with Status 500 and the exception
        /// message, with Data left at its default.
        /// </summary>
        private static KfReply<T> Reply<T>(Func<KfReply<T>> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                return new KfReply<T> { Status = 500, Msg = ex.Message };
            }
        }
    }
}
