/*
 * Converts a room's hand cards to hourly use. Nested static classes supply settings, SQL keys,
 * dialog texts, enums, message-box wrappers and a store of cards already converted, keyed by the
 * current RoomId. RoomCards builds hand-card records from the room detail's cardlist, marking
 * converted ones with SectionId 3, and every barcode lookup goes through it. WriteHandCard posts
 * the listed cards with their hours through RestToMassRoom on a background task, records them in
 * the store and reloads the room's times.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using BBA01.Models;
using BBA01.Models.RoomDetail1;
using BN_Utils.Services;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 全天转钟点: 房间的手牌 (房间详情 cardlist), 每张的钟点数, 提交 RestToMassRoom
    /// </summary>
    public partial class RestChgMassViewModel
    {
        /// <summary>
        /// 已转钟点的手牌 (按房间, 本房间面板再次打开时恢复); 默认钟点数 (设置 DefaultOpenHours, 无则 1)
        /// </summary>
        public static class Common
        {
            public static class RestToMassHandCards
            {
                /// <summary>
                /// Static, so it is shared by every panel in the process. Each room's list stays
                /// until it is replaced, and a null RoomId uses the empty-string key.
                /// </summary>
                private static readonly Dictionary<string, List<RestToMassViewModel>> rooms = new Dictionary<string, List<RestToMassViewModel>>();

                /// <summary>
                /// 打开面板的房间
                /// </summary>
                public static string RoomId { get; set; }

                public static List<RestToMassViewModel> SourceRestToMassHand
                {
                    // A room with no stored list returns null, so callers supply their own empty
                    // fallback.
                    get { return rooms.TryGetValue(RoomId ?? "", out List<RestToMassViewModel> cards) ? cards : null; }
                    set { rooms[RoomId ?? ""] = value; }
                }
            }

            public static class SurchargeMaster
            {
                /// <summary>
                /// Read from app settings on every access. A missing, non-numeric, zero or negative
                /// value gives 1. Example: "3" gives 3 and "0" gives 1.
                /// </summary>
                public static int DefaultOpenHours => int.TryParse(ConfigurationManager.AppSettings["DefaultOpenHours"], out int hours) && hours > 0 ? hours : 1;
            }

            public static class ActivedStaff
            {
                /// <summary>
                /// One instance, created once and shared.
                /// </summary>
                public static BCA01.Models.StaffCardAuthority StaffCardAuthority { get; } = new BCA01.Models.StaffCardAuthority();
            }
        }

        public static class CommonSqls
        {
            public const string SELECT_STAFF_OPERATION_AUTHORITY = "STAFF_OPERATION_AUTHORITY";
            public const string SELECT_PLANS_REST = "PLANS_REST";
        }

        public static class MWork
        {
            public static class Config
            {
                /// <summary>
                /// Read from the shared store id on every access.
                /// </summary>
                public static string SiteId => BN_Base.Comm.Common.storeId;
            }
        }

        public enum CardType
        {
            A_TOUCH
        }

        public enum OperationType : ushort
        {
            RestMassCheckOut = 1
        }

        public enum DialogBoxResult
        {
            LEFT,
            RIGHT
        }

        public static class Resources
        {
            public static class DialogMessage
            {
                public const string E20483 = "该手牌不能转钟点";
                public const string QCHECKOUT = "该手牌已转钟点, 是否结束?";
                public const string W20474 = "该手牌已在本房开房前离开";
                public const string E20101 = "该员工卡没有权限";
            }

            public static class Dialog
            {
                public const string Common_Text_YesText = "是";
                public const string Common_Text_NoText = "否";
            }
        }

        /// <summary>
        /// 提示 => MessageBoxDlg
        /// </summary>
        public static class MessageBoxDlgView
        {
            public static void Show(string msg)
            {
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "提示", MessageBoxButton.OK);
            }

            public static void Show(string msg, string title, Brush color, bool cancel)
            {
                // A null title becomes 警告.
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, title ?? "警告", MessageBoxButton.OK);
            }

            public static DialogBoxResult Show(string msg, string left, string right, Brush color)
            {
                var dlg = new MessageBoxDlg.MassBoxDlgViewModel(msg, left, right, "提示");
                // Only Yes maps to LEFT; any other result maps to RIGHT.
                return dlg.Show() == MessageBoxResult.Yes ? DialogBoxResult.LEFT : DialogBoxResult.RIGHT;
            }
        }

        public static class MessageBox
        {
            public static void Show(string msg)
            {
                MessageBoxDlgView.Show(msg);
            }
        }

        /// <summary>
        /// 手牌读卡器与员工卡读卡器
        /// </summary>
        public class CardReadComponent
        {
            private readonly RestChgMassViewModel vm;

            public CardReadComponent(RestChgMassViewModel vm)
            {
                this.vm = vm;
            }

            public void SetReadCard(CardType type, ushort operationId)
            {
                // The view model becomes the current room data connection and the read target of
                // both the hand-card and staff-card handlers.
                BN_Utils.Utils.RoomDataConnection.Current = vm;
                ActDllHandler.SetReadMode(vm);
                StaffCardHandler.SetReadMode(vm);
            }

            public void StopReadingCardMode()
            {
                ActDllHandler.StopReadMode();
                StaffCardHandler.StopReadMode();
            }
        }

        /// <summary>
        /// A new component is created on every access. It holds only this view model, so no state
        /// carries between uses.
        /// </summary>
        private CardReadComponent _CardReadComponent => new CardReadComponent(this);

        /// <summary>
        /// True only while ProccessingMass is posting.
        /// </summary>
        private bool inProcessing;

        /// <summary>
        /// Yes and no texts, keyed by their constant names.
        /// </summary>
        public Dictionary<string, object> m_LocalizedResources { get; } = new Dictionary<string, object>
        {
            { nameof(Resources.Dialog.Common_Text_YesText), Resources.Dialog.Common_Text_YesText },
            { nameof(Resources.Dialog.Common_Text_NoText), Resources.Dialog.Common_Text_NoText }
        };

        /// <summary>
        /// 房间的手牌 (cardlist 顺序) 为手牌记录; 已转钟点的为 3
        /// </summary>
        private List<HandCardDetailModel> RoomCards()
        {
            // A missing detail or cardlist gives no cards. Converted barcodes come from the store
            // entry for the current RoomId.
            var cards = roomViewModel.DetailModel?.cardlist ?? new List<CardInfo>();
            var done = Common.RestToMassHandCards.SourceRestToMassHand ?? new List<RestToMassViewModel>();
            // RestToMassId is the 1-based position in cardlist. SectionId is 3 when the barcode is
            // already converted (matched case-sensitively), else 2. Example: cardlist [A, B] with
            // A converted gives A id 1 section 3 and B id 2 section 2.
            return cards.Select((c, i) => new HandCardDetailModel
            {
                SectionId = done.Any(d => d.BarCode == c.cardno) ? 3 : 2,
                RestToMassId = i + 1,
                BarCode = c.cardno,
                MemberNo = c.staffNo,
                GuestNameKanji = c.name,
                GuestNameKana = c.name,
                AssignedNo = c.cardno,
                GuestRfid = c.cardId
            }).ToList();
        }

        /// <summary>
        /// 本房间的手牌 (不在本房间为 null)
        /// </summary>
        public HandCardDetailModel CardOf(string barcode)
        {
            // Rebuilds the card list on every call and matches the barcode ignoring case. With
            // duplicates, the first one wins.
            return RoomCards().FirstOrDefault(c => string.Equals(c.BarCode, barcode, StringComparison.OrdinalIgnoreCase));
        }

        private HandCardDetailModel ReadMasterRestFromHandCardValues(string barcode)
        {
            // An unknown barcode gives an empty record instead of null.
            return CardOf(barcode) ?? new HandCardDetailModel();
        }

        private HandCardDetailModel ReadHandCardValues(string barcode, int read = 0)
        {
            return CardOf(barcode);
        }

        /// <summary>
        /// 房间里此手牌之前的一张 (无则 null)
        /// </summary>
        private string ReadMasterPreRest(string barcode)
        {
            var card = CardOf(barcode);
            // RestToMassId n maps to index n-2 of a fresh RoomCards list, which is the card before
            // it. Example: the third card (id 3) returns index 1, the second card, and the first
            // card returns null.
            return card == null || card.RestToMassId <= 1 ? null : RoomCards()[card.RestToMassId - 2].BarCode;
        }

        private void CheckHoursOutOfRange(int index)
        {
            var item = SourceRestToMassHand[index];
            // Clamps hours to 1..24, so 0 becomes 1 and 30 becomes 24. index must be within
            // SourceRestToMassHand.
            item.HourDays = Math.Min(Math.Max(item.HourDays, 1), 24);
        }

        /// <summary>
        /// 重新读手牌
        /// </summary>
        private Task CardRead(ushort operationId)
        {
            // Clearing the store entry first means no card is marked converted afterwards.
            Common.RestToMassHandCards.SourceRestToMassHand = null;
            SourceRestToMassHand = new ObservableCollection<RestToMassViewModel>();
            IsShowHandList = null;
            SetReadCard();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 把列出的手牌按各自钟点数转为钟点 (转为钟点按钮)
        /// </summary>
        private async Task WriteHandCard()
        {
            // The button is disabled during the post and enabled again before any error is shown.
            IsEnableClick = false;
            string error = await Task.Run(() => PostRestToMass());
            IsEnableClick = true;
            // On error the method returns before StopReadingCardMode and LoadFrameTimeLeave.
            if (error != null)
            {
                MessageBoxDlgView.Show(error);
                return;
            }
            StopReadingCardMode();
            roomViewModel.LoadFrameTimeLeave();
        }

        /// <summary>
        /// 列出的手牌按各自钟点数提交 (RestToMassRoom), 记为已转钟点; 返回错误信息, 成功为 null
        /// </summary>
        private string PostRestToMass()
        {
            // Only rows with a barcode are sent. When none has one, the prompt text is returned as
            // the error.
            var cards = (SourceRestToMassHand ?? new ObservableCollection<RestToMassViewModel>()).Where(c => !string.IsNullOrEmpty(c.BarCode)).ToList();
            if (cards.Count == 0)
                return "请先刷本房间的手牌";
            try
            {
                // Sends the room id and one cardNo/hours pair per card. A throw returns its
                // message and leaves the store unchanged.
                roomViewModel.bba01Service.RestToMassRoom(new { roomId = roomViewModel.DetailModel?.id, cards = cards.Select(c => new { cardNo = c.BarCode, hours = c.HourDays }).ToList() });
                // The store entry is replaced, not merged, with the cards just sent.
                Common.RestToMassHandCards.SourceRestToMassHand = cards;
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 手牌的资料填入列表
        /// </summary>
        private void AssignRestToMassHandCard(string barcode, HandCardDetailModel model)
        {
            // Every row with exactly this barcode is filled and marked available, and with no
            // match nothing changes. SourceRestToMassHand must not be null.
            foreach (var item in SourceRestToMassHand.Where(x => x.BarCode == barcode))
            {
                item.HandNo = model.AssignedNo;
                item.HandId = model.GuestRfid;
                item.Available = true;
            }
        }

        /// <summary>
        /// 手牌过多时, 其余的一次转钟点
        /// </summary>
        private void ProccessingMass(List<string> rfids)
        {
            // inProcessing is reset in finally, and a failure is logged, not shown. The store is
            // not updated here.
            inProcessing = true;
            try
            {
                // Null entries are dropped, and each remaining card gets DefaultOpenHours hours.
                roomViewModel.bba01Service.RestToMassRoom(new { roomId = roomViewModel.DetailModel?.id, cards = rfids.Where(r => r != null).Select(r => new { cardNo = r, hours = DefaultOpenHours }).ToList() });
            }
            catch (Exception ex)
            {
                BN_Utils.LogHelper.Instance.Error("转钟点失败", ex);
            }
            finally
            {
                inProcessing = false;
            }
        }

        /// <summary>
        /// 打印已转钟点的客人
        /// </summary>
        private void PrintReport(List<GuestViewModel> guests)
        {
            // An empty list prints nothing. The title carries the room number, and each line holds
            // the assigned number and name.
            if (guests.Count == 0)
                return;
            BN_PrintService.Print("钟点 " + roomViewModel.DetailModel?.roomNo, guests.Select(g => g.AssignedNo + " " + g.GuestNameKanji));
        }
    }

    public partial class RoomDetail1ViewModel
    {
        /// <summary>
        /// 房间的开台时间与最后一张手牌
        /// </summary>
        public class RoomCardInfo
        {
            public DateTime CheckinDatetime { get; set; }
            public string BarCode { get; set; }
        }

        /// <summary>
        /// Built fresh on every read. A missing or unparsable startTime gives DateTime.MinValue,
        /// and BarCode is the last card in cardlist or null.
        /// </summary>
        public RoomCardInfo Room => new RoomCardInfo
        {
            CheckinDatetime = DateTime.TryParse(DetailModel?.startTime, out DateTime start) ? start : DateTime.MinValue,
            BarCode = DetailModel?.cardlist?.LastOrDefault()?.cardno
        };

        /// <summary>
        /// Same values as Room, which is rebuilt here for the check-in time.
        /// </summary>
        public RoomCardInfo RoomProgress => new RoomCardInfo
        {
            CheckinDatetime = Room.CheckinDatetime,
            BarCode = DetailModel?.cardlist?.LastOrDefault()?.cardno
        };

        /// <summary>
        /// 全天房 (2) 从最后一张手牌起往前
        /// </summary>
        public int TabSectionId => 2;

        /// <summary>
        /// 重取房间详情
        /// </summary>
        public void Initialize()
        {
            // Reloads the detail for the stored roomId.
            InitRoomDetailUI(roomId, false);
        }
    }

    public partial class RestToMassViewModel
    {
        /// <summary>
        /// New rows start at the configured default hours, read when the row is created.
        /// </summary>
        private int _HourDays = RestChgMassViewModel.Common.SurchargeMaster.DefaultOpenHours;
        public int HourDays
        {
            get { return _HourDays; }
            set
            {
                // Change notification fires only when the value actually differs.
                if (_HourDays != value)
                {
                    _HourDays = value;
                    NotifyPropertyChanged("HourDays");
                }
            }
        }
        public bool Available { get; set; }
        public ulong RestToMassId { get; set; }
        public string BarCode { get; set; }
    }
}
