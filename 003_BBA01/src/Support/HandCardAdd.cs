/*
 * Holds the models for a room's hand-card overview and the static helpers that add hand cards to a
 * room or take them out. Each operation calls the service for the room in HandCardApi.RoomId, then
 * reloads the room's cards from GetRoomDetail and returns that overview as JSON. RoomId and
 * Service are static and set by the room detail view model when the card panel opens. Small static
 * holders keep the last read card number and the selected item for the panel. The RFID helpers
 * trim, upper-case and left-pad card numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using DRAROTRA.Models;
using Newtonsoft.Json;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 房间的手牌总览 (补卡面板): 操作的手牌、员工卡, 房间的手牌与各手牌的项目
    /// </summary>
    public class OverAllCardModel
    {
        /// <summary>
        /// HandRfId is the hand card being added or removed, and StaffRfId is the staff card
        /// carried back into every reloaded overview.
        /// </summary>
        public string HandRfId { get; set; }
        public string StaffRfId { get; set; }
        public List<OverAllHandCard> HandCardDetailDatas { get; set; }
        public List<OverAllCardLine> CardDetailDatas { get; set; }
    }

    public class OverAllHandCard
    {
        public string HandNo { get; set; }
        public string HandId { get; set; }
    }

    /// <summary>
    /// 手牌上的项目 (房间详情的 cardlist)
    /// </summary>
    public class OverAllCardLine
    {
        public string Cost { get; set; }
        public string CreditNo { get; set; }
        public string Division { get; set; }
        public string HandRFID { get; set; }
        public string PoNo { get; set; }
        public string ProductName { get; set; }
        public string RackNo { get; set; }
        public string SRCode { get; set; }
        public string StaffName { get; set; }
        public string StaffRFID { get; set; }
    }
}

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 补卡面板的手牌操作: 打开面板的房间 (RoomId) 经 IBBA01Service 加卡 (RoomAddCard) / 拆卡 (UnpackRoom),
    /// 返回房间手牌总览的 JSON; 失败时提示并返回 null
    /// </summary>
    public static class HandCardApi
    {
        /// <summary>
        /// Must be set before any call; it is shared by every caller in the process.
        /// </summary>
        public static string RoomId { get; set; }

        public static IBBA01Service Service { get; set; } = new BBA01Service();

        public static Task<string> AddHandCard(OverAllCardModel model)
        {
            // The service call runs on the calling thread and the returned task is already
            // complete.
            return Task.FromResult(Call(model, () => Service.RoomAddCard(new { roomId = RoomId, cardNo = model.HandRfId, staffRfId = model.StaffRfId })));
        }

        /// <summary>
        /// 选定的手牌加入房间
        /// </summary>
        public static Task<string> SelectHandCard(OverAllCardModel model)
        {
            return AddHandCard(model);
        }

        /// <summary>
        /// 手牌从房间拆出; 手牌不在房间时返回 null
        /// </summary>
        public static Task<string> UnselectHandCard(OverAllCardModel model)
        {
            // Ids are compared after left-padding both to 10 with '0', so "12345" matches
            // "0000012345"; ids longer than 10 are not shortened.
            OverAllHandCard card = Load(model.StaffRfId).HandCardDetailDatas
                .FirstOrDefault(c => RfidPadding.Pad(c.HandId ?? string.Empty, 10) == RfidPadding.Pad(model.HandRfId ?? string.Empty, 10));
            if (card == null)
                return Task.FromResult<string>(null);
            // Sends the room's own HandId, not the value passed in, so the service receives the
            // number in the form the room holds.
            return Task.FromResult(Call(model, () => Service.UnpackRoom(new { roomId = RoomId, cardNos = new List<string> { card.HandId } })));
        }

        /// <summary>
        /// 房间当前的手牌与项目 (GetRoomDetail 的 cardlist)
        /// </summary>
        public static OverAllCardModel Load(string staffRfId)
        {
            // A null detail or null cardlist gives empty lists instead of an exception.
            List<CardInfo> cards = Service.GetRoomDetail(new { roomId = RoomId })?.cardlist ?? new List<CardInfo>();
            return new OverAllCardModel
            {
                StaffRfId = staffRfId,
                HandCardDetailDatas = cards.Select(c => new OverAllHandCard { HandNo = c.cardno, HandId = c.cardno }).ToList(),
                CardDetailDatas = cards.Select(c => new OverAllCardLine { HandRFID = c.cardno, ProductName = c.itemName, StaffName = c.staffNo }).ToList()
            };
        }

        /// <summary>
        /// Runs the service call and returns the reloaded overview as JSON; any exception,
        /// including one from the reload, is logged, shown in a message box and turned into null.
        /// </summary>
        internal static string Call(OverAllCardModel model, Action call)
        {
            try
            {
                call();
                return JsonConvert.SerializeObject(Load(model.StaffRfId));
            }
            catch (Exception ex)
            {
                BN_Utils.LogHelper.Instance.Error("手牌操作失败", ex);
                ShowError(ex.Message);
                return null;
            }
        }

        private static void ShowError(string message)
        {
            MessageBoxDlg.MessageBoxDlg.Show(message);
        }
    }

    public static class HandCardService
    {
        /// <summary>
        /// 手牌从房间拆出; 失败时房间手牌不变 (总览无列表)
        /// </summary>
        public static string DeleteHandCard(OverAllCardModel model)
        {
            // The task from UnselectHandCard is already complete, so Result returns straight away;
            // a null result becomes an overview that has only the staff id and no lists.
            return HandCardApi.UnselectHandCard(model).Result ?? JsonConvert.SerializeObject(new OverAllCardModel { StaffRfId = model.StaffRfId });
        }
    }

    /// <summary>
    /// 手牌读卡器最后交来的 (或输入的) 卡号
    /// </summary>
    public static class RfidReader
    {
        public static string Last { get; set; }

        public static object Read()
        {
            return Last;
        }
    }

    public static class RfidConverter
    {
        public static object Convert(object rfid)
        {
            // Null becomes empty, then the value is trimmed and upper-cased.
            return RfidFormatter.Normalize(RfidFormatter.Trim(rfid?.ToString() ?? string.Empty));
        }
    }

    public static class RfidFormatter
    {
        public static string Trim(string rfid)
        {
            return rfid.Trim();
        }

        public static string Normalize(string rfid)
        {
            return rfid.ToUpperInvariant();
        }
    }

    public static class RfidPadding
    {
        public static string Pad(string rfid, int length)
        {
            // PadLeft only lengthens, so a longer value comes back unchanged.
            return rfid.PadLeft(length, '0');
        }
    }

    /// <summary>
    /// 补卡面板中查到并选定的项
    /// </summary>
    public static class SelectedItemHelper
    {
        public static object Selected { get; set; }

        public static T GetSelected<T>() where T : class
        {
            // Returns null when nothing is selected or the selection is of another type.
            return Selected as T;
        }
    }

    public static class Text2
    {
        public const string Message = "提示";
    }
}
