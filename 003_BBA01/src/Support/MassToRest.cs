/*
 * Supports the panel that converts an hourly room to a full-day stay. MassChgRestPanel points
 * nisService.Instance.Room at the current room view model, creates the panel view model and
 * selects its first plan. nisService methods then act on that room through Room.bba01Service. Each
 * one runs through Call, which does the work on the thread pool and wraps the result in a
 * NisResponse with CODE "1" or "0". An in-memory set of converted rooms decides whether a new card
 * converts the room or only adds a card. LnconnService writes room cards through the door-card
 * driver, Ln_Service logs and shows notices, and SerialCardReader points the hand-card and
 * staff-card readers at the panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BBA01.Models;
using BBA01.Views.RoomDetial1;
using BN_Base.Comm;
using BN_Utils;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;

namespace BBA01.ViewModels.RoomDetial1.API
{
    public class NisHandCard
    {
        public string R_NO { get; set; }
        public string CARD_ID { get; set; }
        public string VALIDATE_FROM { get; set; }
        public string VALIDATE_TO { get; set; }
    }

    public class NisDataBody
    {
        /// <summary>
        /// Starts as an empty list, so readers can enumerate it even when no data was set.
        /// </summary>
        public List<NisHandCard> HAND_CARD_LIST { get; set; } = new List<NisHandCard>();
    }

    public class NisResponseBody
    {
        /// <summary>
        /// "1" 成功
        /// </summary>
        public string CODE { get; set; }
        public string MESSAGE { get; set; }
        public NisDataBody DataBody { get; set; } = new NisDataBody();
    }

    public class NisResponse
    {
        /// <summary>
        /// Each level starts filled, so Call can write CODE and the card list without null checks.
        /// </summary>
        public NisResponseBody RESPONSE { get; set; } = new NisResponseBody();
    }

    /// <summary>
    /// 钟点转全天面板的房间手牌 (经 IBBA01Service): 房间的手牌 (GetRoomDetail), 转全天并发新卡 (MassToRestRoom,
    /// 之后的新卡 RoomAddCard), 退卡 (UnpackRoom)
    /// </summary>
    public class nisService
    {
        public static nisService Instance { get; } = new nisService();

        /// <summary>
        /// 打开面板的房间详情
        /// </summary>
        public RoomDetail1ViewModel Room { get; set; }

        /// <summary>
        /// 本次已转全天的房间
        /// </summary>
        private readonly HashSet<string> converted = new HashSet<string>();

        /// <summary>
        /// Null when no room is set or the room has no detail loaded.
        /// </summary>
        private string RoomId => Room?.DetailModel?.id;

        private List<NisHandCard> Cards()
        {
            // Needs Room to be set (MassChgRestPanel does this). The room detail is fetched again
            // on every call, so the list reflects the server's current state.
            var detail = Room.bba01Service.GetRoomDetail(new { roomId = RoomId });
            // Every card row takes its room number from the detail; the card's startTime and
            // leftTime become its validity range. A detail with no card list gives an empty list.
            return (detail?.cardlist ?? new List<CardInfo>()).Select(c => new NisHandCard { R_NO = detail.roomNo, CARD_ID = c.cardno, VALIDATE_FROM = c.startTime, VALIDATE_TO = c.leftTime }).ToList();
        }

        private Task<NisResponse> Call(Func<List<NisHandCard>> call)
        {
            // Runs off the calling thread. Exceptions from call are caught inside, so the task
            // completes normally and the failure shows only in CODE and MESSAGE.
            return Task.Run(() =>
            {
                var resp = new NisResponse();
                try
                {
                    resp.RESPONSE.DataBody.HAND_CARD_LIST = call();
                    // CODE "1" is set only after call has returned.
                    resp.RESPONSE.CODE = "1";
                }
                catch (Exception ex)
                {
                    // On failure, CODE is "0" and MESSAGE holds the exception text; the exception
                    // is also logged.
                    resp.RESPONSE.CODE = "0";
                    resp.RESPONSE.MESSAGE = ex.Message;
                    LogHelper.Instance.Error("钟点转全天", ex);
                }
                return resp;
            });
        }

        /// <summary>
        /// 房间的手牌
        /// </summary>
        public Task<NisResponse> serviceGuestRegHandCard(string roomNos)
        {
            // Returns the current cards of the panel's room, the same as
            // serviceEtcHandCardAdd(false).
            return Call(Cards);
        }

        /// <summary>
        /// 新卡: 房间未转时按所选全天方案转全天 (MassToRestRoom), 已转时加卡 (RoomAddCard);
        /// 不带手牌 (面板随后重取房间的手牌)
        /// </summary>
        public Task<NisResponse> serviceEtcHandCardAddNew(string cardNo)
        {
            // The plan id is read on the calling thread before the work is queued, and is null
            // when no plan is selected.
            string planId = Room?.MassChgRest?.SelectRoomPlan?.SelectedPlan?.id;
            return Call(() =>
            {
                // converted lives as long as the singleton and is never cleared. For room R, the
                // first card A calls MassToRestRoom and records R, and a later card B calls
                // RoomAddCard. If MassToRestRoom throws, R is not recorded, so the next card tries
                // the conversion again.
                if (converted.Contains(RoomId))
                {
                    Room.bba01Service.RoomAddCard(new { roomId = RoomId, cardNo = cardNo });
                }
                else
                {
                    Room.bba01Service.MassToRestRoom(new { roomId = RoomId, planId = planId, cardNo = cardNo });
                    converted.Add(RoomId);
                }
                return new List<NisHandCard>();
            });
        }

        /// <summary>
        /// remove 为 false: 房间的手牌; 为 true: 退掉 cards, 返回退掉的手牌
        /// </summary>
        public Task<NisResponse> serviceEtcHandCardAdd(bool remove, List<DRAROTRA.Models.HandCardDetailModel> cards = null)
        {
            return Call(() =>
            {
                if (!remove)
                    return Cards();
                // A null cards list gives an empty list of numbers.
                var nos = (cards ?? new List<DRAROTRA.Models.HandCardDetailModel>()).Select(c => c.cardno).ToList();
                // The result is taken from the room's cards before they are returned, so it lists
                // only numbers that were really on the room. For example, with cards A and B on
                // the room and A and C requested, UnpackRoom receives [A, C] and the method
                // returns [A].
                var removed = Cards().Where(c => nos.Contains(c.CARD_ID)).ToList();
                Room.bba01Service.UnpackRoom(new { roomId = RoomId, cardNos = nos });
                return removed;
            });
        }
    }
}

namespace BBA01.ViewModels.RoomDetial1.Configuration
{
    /// <summary>
    /// 房卡编码的国家码 (设置 CountryCode)
    /// </summary>
    public class ConfigurationManager
    {
        public static ConfigurationManager Current { get; } = new ConfigurationManager();

        /// <summary>
        /// A missing setting gives an empty string.
        /// </summary>
        public string countryCode => System.Configuration.ConfigurationManager.AppSettings["CountryCode"] ?? "";
    }
}

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 面板对话框 => MessageBoxDlg (YesAction / NoAction)
    /// </summary>
    public static class WeakReferenceMessenge
    {
        public static void Send(string token, MessageBoxDlg.MassBoxDlgViewModel dialog)
        {
            // Show runs on the UI thread, and the caller blocks until it returns;
            // Application.Current must exist.
            System.Windows.Application.Current.Dispatcher.Invoke(() => dialog.Show());
        }
    }

    public class Android
    {
        public void playSound()
        {
            System.Media.SystemSounds.Beep.Play();
        }
    }

    public static class Ln_Logging
    {
        public enum LogLevel
        {
            Debug,
            Error
        }
    }

    public class Top_MessagePushSet
    {
        public string pushRoomNo { get; set; }
        public string pushCheckYn { get; set; }
    }

    /// <summary>
    /// 门锁联动的日志与提示
    /// </summary>
    public class Ln_Service
    {
        public static Ln_Service Current { get; } = new Ln_Service();

        public ObservableCollection<Top_MessagePushSet> bufferTopMessagePush { get; } = new ObservableCollection<Top_MessagePushSet>();

        private Ln_Service()
        {
            // Subscribed once, in the private constructor of the singleton. Each added item
            // becomes a snackbar line such as "101: Y". Removals and resets carry no new items and
            // show nothing.
            bufferTopMessagePush.CollectionChanged += (s, e) =>
            {
                foreach (Top_MessagePushSet push in e.NewItems ?? new List<Top_MessagePushSet>())
                    Common.bba01SnackBar?.Enqueue(push.pushRoomNo + ": " + push.pushCheckYn);
            };
        }

        public static void Write(string msg, Ln_Logging.LogLevel level)
        {
            // Error level goes to the error log without an exception; every other level goes to
            // the debug log.
            if (level == Ln_Logging.LogLevel.Error)
                LogHelper.Instance.Error(msg, null);
            else
                LogHelper.Instance.DebugLog(msg);
        }

        /// <summary>
        /// 门锁联动的结果说明: 11 写卡成功, 12 写卡失败
        /// </summary>
        public static string ErrCodeValMsg(string code, string rtn)
        {
            // Only "11" gives the success text; any other code, "12" and null included, gives the
            // failure text. rtn is appended in parentheses, e.g. ("11", "OK") gives "房卡写入成功 (OK)".
            return (code == "11" ? "房卡写入成功" : "房卡写入失败") + " (" + rtn + ")";
        }
    }

    /// <summary>
    /// 门锁联动: 设置了门卡发卡器 (ReadDoorCardThread) 时为 "Y"; RoomCardSet 写房卡, "0" 为成功
    /// </summary>
    public class LnconnService
    {
        public static LnconnService Current { get; } = new LnconnService();

        /// <summary>
        /// Evaluated on every read, so it follows the current driver setting.
        /// </summary>
        public string CM_Yn => ReadDoorCardThread.ReadingDoorCardThread != null ? "Y" : "N";

        public string RoomCardSet(string checkIn, string checkOut, string roomNo, string cardId, string keyOption, string handCheckIn, string handCheckOut, string handRoomNo)
        {
            var resp = new Dictionary<string, string>();
            // The request carries the room number, the card number, and the check-in and check-out
            // times as the start and end times.
            var req = new Dictionary<string, string>
            {
                { "roomNo", roomNo },
                { "cardNo", cardId },
                { "startTime", checkIn },
                { "endTime", checkOut }
            };
            // Returns "0" only when a driver is set and WriteDoor succeeds; otherwise "1". The
            // driver's response is ignored.
            return ReadDoorCardThread.ReadingDoorCardThread != null && ReadDoorCardThread.ReadingDoorCardThread.WriteDoor(req, ref resp) ? "0" : "1";
        }
    }

    public partial class RoomDetail1ViewModel
    {
        public class PmsRoom
        {
            public string ROOM_NO { get; set; }
            /// <summary>
            /// 已入住
            /// </summary>
            public object CI_YN { get; set; }
        }

        public class PmsInfo
        {
            public List<PmsRoom> BM_BA01DObject { get; set; } = new List<PmsRoom>();
        }

        /// <summary>
        /// 面板的读卡: 手牌 / 员工卡交给钟点转全天面板
        /// </summary>
        public class SerialCardReader
        {
            private readonly RoomDetail1ViewModel vm;

            public SerialCardReader(RoomDetail1ViewModel vm)
            {
                this.vm = vm;
            }

            public void HandCardReadMode()
            {
                // Sends hand-card reads to the panel view model, which is null until
                // MassChgRestPanel has run.
                ActDllHandler.SetReadMode(vm.MassChgRest);
            }

            public void StaffCardReadMode()
            {
                StaffCardHandler.SetReadMode(vm.MassChgRest);
            }

            public void CardReadingStop()
            {
                // Stops both readers, whichever one was active.
                ActDllHandler.StopReadMode();
                StaffCardHandler.StopReadMode();
            }
        }

        /// <summary>
        /// 钟点转全天面板
        /// </summary>
        public MassChgRestViewModel MassChgRest { get; private set; }

        /// <summary>
        /// 本房间 (已开房)
        /// </summary>
        public PmsInfo pmsInfo => new PmsInfo { BM_BA01DObject = { new PmsRoom { ROOM_NO = DetailModel?.roomNo, CI_YN = !string.IsNullOrEmpty(DetailModel?.startTime) } } };

        /// <summary>
        /// A new wrapper is created on each access; each one acts on this view model's current
        /// panel.
        /// </summary>
        public SerialCardReader syralorSerialLib => new SerialCardReader(this);

        /// <summary>
        /// 住客序号 (员工卡上的房间编码用)
        /// </summary>
        public string guestSubSeq => DetailModel?.roomGuestInfoId;

        /// <summary>
        /// 手牌读卡器 (未设置为空)
        /// </summary>
        public string readerRFID => ActDllHandler.Reader == null ? "" : ActDllHandler.Reader.GetType().Name;

        /// <summary>
        /// 退卡后: 重取房间, 等待新卡
        /// </summary>
        public void ReadyProcessForRegist()
        {
            // The panel is set to read a new card only after Initialize returns; when the panel
            // has never been opened, that step is skipped.
            Initialize();
            MassChgRest?.SetReadCard();
        }

        /// <summary>
        /// 钟点转全天面板 (选中时读手牌)
        /// </summary>
        public RESTMassChangeMain1 MassChgRestPanel()
        {
            // The singleton now serves this room, so opening the panel for another room sends
            // every nisService call there. The converted set is kept across rooms.
            API.nisService.Instance.Room = this;
            MassChgRest = new MassChgRestViewModel(this);
            // WPF bindings now lock on MassChgRest when they read SourceRoomHandCard, so code that
            // changes the collection from other threads must take the same lock.
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(MassChgRest.SourceRoomHandCard, MassChgRest);
            // Selects the first plan, or null when there are none.
            MassChgRest.SelectRoomPlan = MassChgRest.SourceRoomPlan.FirstOrDefault();
            return new RESTMassChangeMain1(MassChgRest);
        }
    }
}

namespace BBA01.ViewModels
{
    public partial class RoomPlanViewModel
    {
        /// <summary>
        /// 钟点转全天面板的房间: 房号, 可选方案
        /// </summary>
        public RoomPlanViewModel(RoomDetial1.MassChgRestViewModel owner)
        {
        }

        public string RoomNo { get; set; }
        public List<RoomPlanModel> Plans { get; set; } = new List<RoomPlanModel>();
        public RoomPlanModel SelectedPlan { get; set; }

        public void InitViewModel(RESTMassChangeMain1.RoomPlanInfo info)
        {
            RoomNo = info.RoomNo;
            Plans = info.Plans;
            // Selects the first plan, or null when the list is empty, and stores the same value in
            // model; info.Plans must not be null.
            SelectedPlan = model = info.Plans.FirstOrDefault();
        }
    }
}
