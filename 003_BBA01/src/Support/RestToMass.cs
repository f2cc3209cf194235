/*
 * Supplies the data types and lookups for converting a room's all-day stay to hourly: a hand-card
 * model, a guest print model, staff card authority and a connection answering two specific query
 * strings. QuerySingleOrDefault resolves staff authority through the base service by card RFID,
 * and Query returns the current panel's card for a bar code. The transaction type does nothing on
 * begin or dispose, so wrapping calls in it has no side effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BBA01.Models.RoomDetail1;
using BBA01.ViewModels.RoomDetial1;
using BN_Base.IServices;

namespace BBA01.Models.RoomDetail1
{
    /// <summary>
    /// 房间的一张手牌 (房间详情的 cardlist): 全天转钟点用
    /// </summary>
    public class HandCardDetailModel
    {
        /// <summary>
        /// 2: 全天 (未转), 3: 已转钟点; 不在本房间为 0
        /// </summary>
        public int SectionId { get; set; }
        public int RestToMassId { get; set; }
        public string BarCode { get; set; }
        /// <summary>
        /// Defaults to DateTime.MaxValue, so a card without a set checkout time compares later than
        /// any real time.
        /// </summary>
        public DateTime CheckOutDatetime { get; set; } = DateTime.MaxValue;
        public string MemberNo { get; set; }
        public string GuestNameKanji { get; set; }
        public string GuestNameKana { get; set; }
        public int AttentionFlag { get; set; }
        public string AssignedNo { get; set; }
        public string GuestRfid { get; set; }
    }

    /// <summary>
    /// 转钟点后打印的客人
    /// </summary>
    public class GuestViewModel
    {
        public string MemberNo { get; set; }
        public string GuestNameKanji { get; set; }
        public string GuestNameKana { get; set; }
        public string CheckinBarCode { get; set; }
        public int AttentionFlag { get; set; }
        public string AssignedNo { get; set; }
        public int LabelOutput { get; set; }
        public bool Last { get; set; }
    }
}

namespace BCA01.Models
{
    /// <summary>
    /// 员工卡的操作权限
    /// </summary>
    public class StaffCardAuthority
    {
        public int PermitFlag { get; set; }
        public int MinAccessLevel { get; set; }
        public int AccessLevel { get; set; }
    }
}

namespace BN_Utils.Utils
{
    /// <summary>
    /// 全天转钟点的数据读取 (经服务): 员工卡权限 (IBNBaseService), 手牌 (当前房间详情)
    /// </summary>
    public class OriginBNTransaction : IDisposable
    {
        public RoomDataConnection Connection { get; } = new RoomDataConnection();

        public void BeginTransaction()
        {
        }

        public void Dispose()
        {
        }
    }

    public class RoomDataConnection
    {
        /// <summary>
        /// 当前的全天转钟点面板
        /// </summary>
        public static RestChgMassViewModel Current { get; set; }

        public T QuerySingleOrDefault<T>(string query, object param) where T : class
        {
            // Any query text other than the staff authority query gives null, as does a T other
            // than StaffCardAuthority through the as-cast below.
            if (query != RestChgMassViewModel.CommonSqls.SELECT_STAFF_OPERATION_AUTHORITY)
                return null;
            // StaffRfid is read by reflection from the parameter object; a missing or non-string
            // property gives null, which is then sent as the staff uid.
            string rfid = param.GetType().GetProperty("StaffRfid")?.GetValue(param) as string;
            var staff = BN_Base.Ioc.Container.Instance.Resolve<IBNBaseService>().GetStaffInfoByStaffNoOrStaffUid(new { staffUid = rfid });
            // PermitFlag is 1 when the service found staff info and 0 otherwise; both access
            // levels stay 0.
            return new BCA01.Models.StaffCardAuthority { PermitFlag = staff?.staffInfo != null ? 1 : 0 } as T;
        }

        public IEnumerable<T> Query<T>(string query, object param) where T : class
        {
            // Empty for any other query text or when no panel is current.
            if (query != RestChgMassViewModel.CommonSqls.SELECT_PLANS_REST || Current == null)
                return Enumerable.Empty<T>();
            string barCode = param.GetType().GetProperty("barCode")?.GetValue(param) as string;
            // Yields at most one card, the one CardOf returns for the bar code, dropped when that
            // is null.
            return new[] { Current.CardOf(barCode) }.Where(c => c != null).Cast<T>();
        }
    }
}

namespace BN_Utils.Constants
{
    public static class Common
    {
        /// <summary>
        /// 手牌读卡的用途
        /// </summary>
        public enum OperationId : ushort
        {
            RESET_MASS_CARD_AND_GENERATE_AGAIN = 2
        }
    }
}
