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

        }
        #endregion

        #region privateMethod

        [MethodImpl(MethodImplOptions.NoInlining)]
private void OnListenEnter(object e)
        {

        }
         
        /// <summary>
        /// 手牌情報取得
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private void SetHanCardList()
        {

        }

        /// <summary>
        /// ルーム情報取得
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private void SetRoomList()
        {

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
