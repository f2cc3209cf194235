/*
 * Lets the user move selected hand cards out of the current room, either into a new room or into
 * another existing room. The constructor takes the parent RoomDetail1ViewModel, borrows its
 * service and fills two lists: card rows from the parent's DetailModel card list and room rows
 * from the service, excluding the current room. The Enter command reloads rooms filtered by
 * SearchRoomNo. The break command collects checked cards and the checked room, calls UnpackRoom
 * when no room is checked or SplitRoom otherwise, then refreshes the parent and the card list.
 * Errors and results are reported through the parent's ShowErrMsg.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BBA01.IServices;
using MessageBoxDlg;
using System.Windows;
using System.Collections.ObjectModel;

using System.Runtime.CompilerServices;
namespace BBA01.ViewModels.RoomDetial1
{
    public class RoomCardBreakViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// 手牌情報
        /// </summary>
        private ObservableCollection<BreakCardViewModel> _SourceHandCard = null;
        /// <summary>
        /// 手牌情報
        /// </summary>
        public ObservableCollection<BreakCardViewModel> SourceHandCard
        {
            get { return _SourceHandCard; }
            set
            {
                if (_SourceHandCard != value)
                {
                    _SourceHandCard = value;
                    NotifyPropertyChanged("SourceHandCard");
                }
            }
        }

        /// <summary>
        /// ルーム情報
        /// </summary>
        private ObservableCollection<BreakRoomViewModel> _SourceRoom = null;
        /// <summary>
        /// ルーム情報
        /// </summary>
        public ObservableCollection<BreakRoomViewModel> SourceRoom
        {
            get { return _SourceRoom; }
            set
            {
                if (_SourceRoom != value)
                {
                    _SourceRoom = value;
                    NotifyPropertyChanged("SourceRoom");
                }
            }
        }

        /// <summary>
        /// Sent as the roomNo filter; changing it does not re-query by itself, only OnListenEnter
        /// does.
        /// </summary>
        private string _SearchRoomNo;
        public string SearchRoomNo
        {
            get
            {
                return _SearchRoomNo;
            }
            set
            {
                if (value != _SearchRoomNo)
                {
                    _SearchRoomNo = value;
                    this.NotifyPropertyChanged("SearchRoomNo");
                }
            }
        }

        /// <summary>
        /// Cleared while a break request is in progress and restored afterwards, so the view can
        /// disable its button.
        /// </summary>
        private bool _IsEnableClick;
        public bool IsEnableClick
        {
            get { return _IsEnableClick; }
            set
            {
                if (value != _IsEnableClick)
                {
                    _IsEnableClick = value;
                    this.NotifyPropertyChanged("IsEnableClick");
                }
            }
        }


        /// <summary>
        /// Taken from the parent in the constructor; reassigning roomViewModel later does not
        /// change it.
        /// </summary>
        private IBBA01Service _BBA01Service = null;

        
        private RoomDetail1ViewModel roomViewModel1;
        #endregion

        #region Propertyies
        private IBBA01Service BBA01Service
        {
            get
            {
                return this._BBA01Service;
            }
            set
            {
                this._BBA01Service = value;
            }
        }
        /// <summary>
        /// Every method dereferences this parent, so it must be non-null; a null parent makes the
        /// constructor throw at the next line.
        /// </summary>
        public RoomDetail1ViewModel roomViewModel
        {
            get
            {
                return this.roomViewModel1;
            }
            set
            {
                this.roomViewModel1 = value;
            }
        }
        public DelegateCommand OnListenEnterCommand { get; set; }
        public DelegateCommand OnBreakRoomCommand { get; set; }
        #endregion

        #region Public Method

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="roomViewModel">親画面</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public RoomCardBreakViewModel(RoomDetail1ViewModel roomViewModel)
        {
            // Assigned first because the service lookup and both list loaders read roomViewModel.
            this.roomViewModel = roomViewModel;
            this.BBA01Service = roomViewModel.bba01Service;
            this.OnListenEnterCommand = new DelegateCommand(OnListenEnter);
            this.OnBreakRoomCommand = new DelegateCommand(o => SetBreakRoom());
            this.IsEnableClick = true;
            SetHanCardList();
            SetRoomList();
        }
        #endregion

        #region privateMethod

        [MethodImpl(MethodImplOptions.NoInlining)]
private void OnListenEnter(object e)
        {
            SetRoomList();
        }
         
        /// <summary>
        /// 手牌情報取得
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private void SetHanCardList()
        {
            var cards = new ObservableCollection<BreakCardViewModel>();
            // A null DetailModel or card list yields an empty collection. A new collection
            // replaces the old one, so previous selections are discarded.
            foreach (var card in roomViewModel.DetailModel?.cardlist ?? new System.Collections.Generic.List<Models.CardInfo>())
            {
                cards.Add(new BreakCardViewModel { CardNo = card.cardno, CardId = card.cardId });
            }
            this.SourceHandCard = cards;
        }

        /// <summary>
        /// ルーム情報取得
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private void SetRoomList()
        {
            try
            {
                var rooms = new ObservableCollection<BreakRoomViewModel>();
                // On the first call SearchRoomNo is still null; a null result from the service is
                // treated as no rooms.
                foreach (var room in BBA01Service.GetRoomList(new { roomNo = SearchRoomNo }) ?? new System.Collections.Generic.List<Models.RoomModel>())
                {
                    // Skips the room being edited so it cannot be chosen as its own target.
                    if (room.id != roomViewModel.DetailModel?.id)
                    {
                        rooms.Add(new BreakRoomViewModel(this, room) { IsChecked = false });
                    }
                }
                this.SourceRoom = rooms;
            }
            catch (System.Exception ex)
            {
                // The failure message is shown and SourceRoom keeps its previous contents.
                roomViewModel.ShowErrMsg(ex.Message);
            }
        }

        /// <summary>
        /// ルームチェック状態設定処理。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private async void SetRoomChecked(object e)
        {

        }

        /// <summary>
        /// 配牌取向。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private void SetBreakRoom()
        {
            var cards = new System.Collections.Generic.List<string>();
            // Only card numbers are collected, not ids.
            foreach (var card in SourceHandCard ?? new ObservableCollection<BreakCardViewModel>())
            {
                if (card.IsChecked)
                    cards.Add(card.CardNo);
            }
            // Returns before IsEnableClick is touched, so the button stays enabled.
            if (cards.Count == 0)
            {
                roomViewModel.ShowErrMsg("请选择手牌");
                return;
            }
            BreakRoomViewModel target = null;
            // If several rooms are checked, the last one in list order wins: with A and C checked,
            // C becomes the target.
            foreach (var room in SourceRoom ?? new ObservableCollection<BreakRoomViewModel>())
            {
                if (room.IsChecked)
                    target = room;
            }
            // Paired with the finally block, which re-enables clicking whether the service call
            // succeeds or throws.
            this.IsEnableClick = false;
            try
            {
                if (target == null)
                {
                    //拆卡: 所选手牌拆为新房间
                    BBA01Service.UnpackRoom(new { roomId = roomViewModel.DetailModel?.id, cardNos = cards });
                }
                else
                {
                    //拆房: 所选手牌转到目标房间
                    BBA01Service.SplitRoom(new { roomId = roomViewModel.DetailModel?.id, toRoomId = target.model.id, cardNos = cards });
                }
                // The success message uses the same ShowErrMsg channel as errors. The parent is
                // reloaded for the same room id before the cards are rebuilt.
                roomViewModel.ShowErrMsg("操作成功");
                roomViewModel.InitRoomDetailUI(roomViewModel.DetailModel?.id, false);
                // Runs after the parent refresh so it reads whatever DetailModel the parent holds
                // afterwards; the room list is not reloaded here.
                SetHanCardList();
            }
            catch (System.Exception ex)
            {
                // On failure neither the parent nor the card list is refreshed, so the user's card
                // selections remain.
                roomViewModel.ShowErrMsg(ex.Message);
            }
            finally
            {
                this.IsEnableClick = true;
            }
        }

        /// <summary>
        /// 強制配牌。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private void ForceBreakRoom()
        {
        }
        #endregion
    }
}
