/*
 * Drives one room in a check-in order. Picking a room type loads its empty rooms and price plans,
 * and picking a room number rebuilds the room model. Guest and room-card lists are also set up for
 * entry. SelectedRoom starts from a board room: it fetches the room's detail, then sets the number
 * before the type, because the type setter reloads the room list and keeps the current number when
 * it belongs to that type. Exclude holds rooms already taken in the same order, so they are left
 * out of the empty-room list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BBA01.IServices;
using BBA01.Models;
using BN_Base.ViewModels;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 开房入住的一间: 房型与空房 (GetEmptyRoomList), 房价方案 (KfGetCustPlanList), 租期、联系人与证件, 房卡
    /// </summary>
    public partial class KfRoomViewModel : BaseViewModel
    {
        private readonly IBBA01Service bba01Service = new Services.BBA01Service();
        private RoomTypeModel selectedRoomType;
        private KfRoomNumModel selectedRoomNum;
        private string selectedRoom;
        /// <summary>
        /// Lock number of the room fetched through SelectedRoom; it is copied into the model only
        /// while that same room is selected.
        /// </summary>
        private string lockNo;

        /// <summary>
        /// 该房型的房价方案 (KfGetCustPlanList)
        /// </summary>
        private void InitRoomPlanList()
        {
            // No room type gives an empty plan list, and a null service reply is treated the same
            // way.
            SourceRoomPlan = new ObservableCollection<KfPlanViewModel>(selectedRoomType == null ? new List<KfPlanViewModel>() : (bba01Service.KfGetCustPlanList(new { roomTypeNo = selectedRoomType.id }) ?? new List<KfRoomPlanModel>())
                .Select(p => new KfPlanViewModel(p)));
            // Selects the first plan, or null when there are none.
            SelectPlan = SourceRoomPlan.FirstOrDefault();
        }

        /// <summary>
        /// 证件类型 (GetSysCode), 住客 (联系人) 与房卡
        /// </summary>
        private void InitRoomPerson()
        {
            // ID types are fetched once; later calls keep the existing list and selection.
            if (SourceIdType == null)
            {
                SourceIdType = new ObservableCollection<SysCodeModel>(bba01Service.GetSysCode(new { module = "BCA01", type = "IDTP" }) ?? new List<SysCodeModel>());
                if (SourceIdType.Count == 0)
                {
                    // Fallback entry when the code table is empty, so SelectedIdType can still be
                    // set from index 0.
                    SourceIdType.Add(new SysCodeModel { CODENAME = "身份证", CODEID = "0" });
                }
                SelectedIdType = SourceIdType[0];
            }
            SourceRoomPerson = SourceRoomPerson ?? new ObservableCollection<KfPersonViewModel>();
            // Each call with a linkman or ID number appends a new guest row built from the current
            // inputs.
            if (!string.IsNullOrEmpty(SelectedLinkman) || !string.IsNullOrEmpty(InputIdNo))
            {
                SourceRoomPerson.Add(new KfPersonViewModel { Name = SelectedLinkman, Phone = LinkmanPhone, IdType = SelectedIdType, IdNo = InputIdNo, Deposit = DeduckAmount });
            }
            SourceRoomCards = SourceRoomCards ?? new ObservableCollection<KfRoomCardViewModel>();
        }

        /// <summary>
        /// 停用一张房卡 (UpdateRoomLock) 并从房间移除
        /// </summary>
        public void DisableCard(KfRoomCardViewModel card)
        {
            try
            {
                // The card leaves the list only after the server call succeeds; on failure it is
                // logged, a warning is shown and the card stays.
                bba01Service.UpdateRoomLock(new { roomNo = card.HandNo, card = card.HandId, disable = 1 });
            }
            catch (Exception ex)
            {
                BN_Utils.LogHelper.Instance.Error("停用房卡失败", ex);
                BN_Utils.ShowHandyControl.Growl.Warning("停用房卡失败");
                return;
            }
            SourceRoomCards.Remove(card);
        }

        /// <summary>
        /// 换房: 换为该房型的下一间空房
        /// </summary>
        private bool ShowChgRoom(KfRoomModel room, string name)
        {
            // Reloads first, so the choice reflects the current empty rooms.
            LoadRooms();
            if (SourceRoomNum.Count < 2)
            {
                // With fewer than two rooms there is nowhere to move, so the user is told and
                // false is returned.
                vm?.MessageAlert("房型" + room?.typeName + "没有其他空房");
                return false;
            }
            // If the current room is not listed, IndexOf returns -1, and the next step picks index
            // 0.
            int index = SourceRoomNum.IndexOf(SourceRoomNum.FirstOrDefault(r => r.RoomId == room?.id));
            // Wraps around: with three rooms and the current one at index 2, (2+1) % 3 = 0 selects
            // the first.
            SelectedRoomNum = SourceRoomNum[(index + 1) % SourceRoomNum.Count];
            return true;
        }

        public string BuildingName { get; set; }

        public List<RoomTypeModel> SourceRoomType { get; set; } = new List<RoomTypeModel>();

        /// <summary>
        /// 房态上开房的房间
        /// </summary>
        public string SourceRoom { get; set; }

        /// <summary>
        /// 房间 id: 取房间详情 (GetRoomDetail), 选其房型与房号
        /// </summary>
        public string SelectedRoom
        {
            get { return selectedRoom; }
            set
            {
                selectedRoom = value;
                // An empty id or a missing detail leaves the type, number and model unchanged;
                // only the stored id changes.
                RoomDetailModel detail = string.IsNullOrEmpty(value) ? null : bba01Service.GetRoomDetail(new { roomId = value });
                if (detail == null)
                {
                    return;
                }
                // Matches the type by name, not by id; no match gives a null type, and then no
                // room-list or plan reload happens.
                RoomTypeModel type = SourceRoomType?.FirstOrDefault(t => t.name == detail.roomName);
                lockNo = detail.lockNo;
                // Set before SelectedRoomType, so LoadRooms keeps this number and adds it to the
                // head of the list when the empty-room list lacks it, as long as its RoomType
                // equals the type's id.
                SelectedRoomNum = new KfRoomNumModel { RoomId = detail.id ?? value, RoomName = detail.roomNo, RoomType = type?.id, RoomTypeName = detail.roomName };
                SelectedRoomType = type;
            }
        }

        /// <summary>
        /// 房型: 换房型时重取该房型的空房与房价方案
        /// </summary>
        public RoomTypeModel SelectedRoomType
        {
            get { return selectedRoomType; }
            set
            {
                selectedRoomType = value;
                // Reloads empty rooms before the plans; a null type skips both and leaves the
                // previous lists in place.
                LoadRooms();
                if (value != null)
                {
                    InitRoomPlanList();
                }
                OnPropertyChanged(nameof(SelectedRoomType));
            }
        }

        public RoomTypeModel OriginalSelectedRoomType { get; set; }

        /// <summary>
        /// 可选的空房
        /// </summary>
        public ObservableCollection<KfRoomNumModel> SourceRoomNum { get; set; } = new ObservableCollection<KfRoomNumModel>();

        public KfRoomNumModel SelectedRoomNum
        {
            get { return selectedRoomNum; }
            set
            {
                selectedRoomNum = value;
                // A null number clears the model; lockNo is carried over only for the room that
                // SelectedRoom fetched.
                model = value == null ? null : new KfRoomModel { id = value.RoomId, name = value.RoomName, roomNo = value.RoomName, typeName = value.RoomTypeName, lockNo = value.RoomId == selectedRoom ? lockNo : null };
                OnPropertyChanged(nameof(SelectedRoomNum));
            }
        }

        /// <summary>
        /// 同一入住单里已选的房号 (不再列出)
        /// </summary>
        public List<string> Exclude { get; set; } = new List<string>();

        public List<KfHourOrDay> SourceHourOrDay { get; set; }
        public KfHourOrDay SelectedHourOrDay { get; set; }

        public string GuaranteeCode { get; set; }
        public SysCodeModel SelectedGuarantee { get; set; }
        public string AskForIdString { get; set; }
        public int AskForId { get; set; }
        public string GuaranteeIdString { get; set; }
        public int GuaranteeId { get; set; }

        public bool IsEnable { get; set; }
        public int StayDays { get; set; }
        public int StayHours { get; set; } = 1;
        public int Num { get; set; } = 1;

        /// <summary>
        /// 入住的日期 (每天一条)
        /// </summary>
        public List<DateTime> DateList
        {
            get
            {
                DateTime come;
                if (!DateTime.TryParse(ComeInTime, out come))
                {
                    come = DateTime.Today;
                }
                // One date per stay day from the arrival date, with at least one: StayDays 3 gives
                // the arrival day and the next two, and StayDays 0 gives just the arrival day; an
                // unparsable ComeInTime counts as today.
                return Enumerable.Range(0, Math.Max(StayDays, 1)).Select(i => come.Date.AddDays(i)).ToList();
            }
        }

        public string ComeInTime { get; set; }
        public string ComeOutTime { get; set; }

        public string SelectedLinkman { get; set; }
        public string LinkmanPhone { get; set; }
        public ObservableCollection<SysCodeModel> SourceIdType { get; set; }
        public SysCodeModel SelectedIdType { get; set; }
        public string InputIdNo { get; set; }
        public string SelectedRemark { get; set; }
        public int IsGuaranteeOrHandCard { get; set; }
        public double DeduckAmount { get; set; }
        public string BookRoomNo { get; set; }

        /// <summary>
        /// 日租价: 所选方案首日的价格
        /// </summary>
        public double BaseDayPrice => SelectPlan?.planModel?.DrPriceList?.FirstOrDefault()?.price ?? 0;

        /// <summary>
        /// 钟点价: 所选方案的起步价
        /// </summary>
        public double BasePrice => BaseDayPrice;

        public double MaxHourPrice => 0;

        public double MinAmount { get; set; }
        public double MaxAmount { get; set; }

        /// <summary>
        /// 该房型的空房 (GetEmptyRoomList)
        /// </summary>
        private void LoadRooms()
        {
            if (selectedRoomType == null)
            {
                return;
            }
            // Rooms listed in Exclude are dropped, and a null reply gives no rooms.
            var rooms = (bba01Service.GetEmptyRoomList(new { roomType = selectedRoomType.id }) ?? new List<RoomEmptyModel>())
                .Where(r => !Exclude.Contains(r.id))
                .Select(r => new KfRoomNumModel { RoomId = r.id, RoomName = r.room_desc, RoomType = selectedRoomType.id, RoomTypeName = selectedRoomType.name }).ToList();
            // Keeps the current number listed even when the server no longer returns it, provided
            // it belongs to this type.
            if (selectedRoomNum != null && selectedRoomNum.RoomType == selectedRoomType.id && !rooms.Any(r => r.RoomId == selectedRoomNum.RoomId))
            {
                rooms.Insert(0, selectedRoomNum);
            }
            SourceRoomNum = new ObservableCollection<KfRoomNumModel>(rooms);
            // Keeps the previous selection when it is still present; otherwise picks the first
            // room, or null when the list is empty.
            SelectedRoomNum = rooms.FirstOrDefault(r => r.RoomId == selectedRoomNum?.RoomId) ?? rooms.FirstOrDefault();
            OnPropertyChanged(nameof(SourceRoomNum));
        }
    }
}
