/*
 * Drives a WPF room-status board: it holds bindable room, status, overtime and function lists, and
 * sets each room tile's visibility, colours, status label and auto-lock flag. The constructor runs
 * PreProcesss (control URL, services, MQTT connection, hand-card and staff-card registration),
 * then builds the status filters and the board. Input comes from three places: MQTT room-status
 * messages, hand-terminal parameters through Execute, and staff cards through StaffExecute. Each
 * input ends by running commands on shared buttons kept in CommonEvents, on the UI dispatcher.
 * Loading the view resets the margin, selections, reservation and car-port state before it
 * refetches and repaints the rooms. Unloading drops those shared button references.
 */
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BN_Base.Commands;
using BN_Utils;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.StaffCard;
using BBA01.Views;
using App = System.Windows.Application;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 開閉房メインViewModel
    /// </summary>
    public partial class BBA01MainViewModel : BN_Base.ViewModels.BaseViewModel, BN_Utils.Utils.IMqttFuncInterface, BN_Utils.Utils.HandCard.IHandCardExecute, BN_Utils.Utils.StaffCard.IStaffCardExecute
    {

        #region fields
        /// <summary>
        /// ルームステータスDataGrid用のソース
        /// </summary>
        private ObservableCollection<RoomStatusViewModel> _SourceRoomStatus;

        /// <summary>
        /// 開閉房用のソース
        /// </summary>
        private ObservableCollection<RoomInfoViewModel> _SourceRoomInfo = new ObservableCollection<RoomInfoViewModel>();

        /// <summary>
        /// Floorコンボボックス用のソース
        /// </summary>
        private ObservableCollection<RoomFloorViewModel> _SourceRoomFloors;

        /// <summary>
        /// RoomTypeコンボボックス用のソース
        /// </summary>
        private ObservableCollection<RoomTypeViewModel> _SourceRoomType = new ObservableCollection<RoomTypeViewModel>();

        /// <summary>
        /// OverTimレベルコンボボックス用のソース
        /// </summary>
        private ObservableCollection<RoomOverTimeViewModel> _SourceRoomOverTime = new ObservableCollection<RoomOverTimeViewModel>();

        /// <summary>
        /// 部屋タイプコンボボックス用のソース
        /// </summary>
        private ObservableCollection<RoomComeTypeViewModel> _SourceComeType;

        /// <summary>
        /// 相部屋情報
        /// </summary>
        private ObservableCollection<GroupRoomViewModel> _SourceGroupRoom;

        /// <summary>
        /// 部屋機能選択用ソース
        /// </summary>
        private ObservableCollection<FuncViewModel> _SourceFuncs;

        /// <summary>
        /// 部屋機能選択用ソース
        /// </summary>
        private ObservableCollection<RoomFeatureViewModel> _SourceFeature;

        /// <summary>
        /// SelectFunc部屋の番号
        /// </summary>
        private FuncViewModel _SelectFunc;

        /// <summary>
        /// 検索用 RoomNo
        /// </summary>
        private string _SearchRoomNo;

        /// <summary>
        /// 検索用 Card
        /// </summary>
        private string _SearchCardNo;

        /// <summary>
        /// 警告ルーム 情報
        /// </summary>
        private ConcurrentDictionary<string, string> _SearchWarnning = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// 警告ルーム 情報
        /// </summary>
        private ConcurrentDictionary<string, string> SearchWarnning
        {
            get { return _SearchWarnning; }
            set { _SearchWarnning = value; }
        }


        /// <summary>
        /// クリアコマンド用フラグ
        /// FALSE：ルーム選択中にしない
        /// TRUE :　ルーム選択中にタップ
        /// </summary>
        private string _IsVisKfMode;

        /// <summary>
        /// 選択している開閉房情報
        /// </summary>
        private RoomInfoViewModel _SelectItem;

        /// <summary>
        /// (現状は未チェック)MQTT受信可能か
        /// </summary>
        public bool IsMqttRunning { get; set; } = true;

        /// <summary>
        /// 音声データ格納
        /// </summary>
        private ConcurrentQueue<Dictionary<string, object>> _DataVoiceList;

        /// <summary>
        /// 店頭BOX情報
        /// </summary>
        private List<BBA01.Models.FoodCtrlRoomInfoModel> _FoodCtrlRoom;

        /// <summary>
        /// 開閉房サブサービス
        /// </summary>
        private IBBA01Service _BBA01Service;
        /// <summary>
        /// 開閉房サブサービス
        /// </summary>
        private DRAROTRA.IServices.IBAA01Service _BAA01Service;
        /// <summary>
        /// Mqttサービス
        /// </summary>
        private BN_Utils.Utils.MqttNetApi _MqttApi;

        /// <summary>
        /// 部屋全体のクリアコマンド
        /// </summary>
        private DelegateCommand _OnClickClearCommand;

        /// <summary>
        ///  CloseRoomEstablish画面　カードへ入力
        /// </summary>
        private DelegateCommand _OnListenEnterCommand;

        /// <summary>
        /// EnterRoom画面の部屋CardNo入力完了時に実行
        /// </summary>
        private DelegateCommand _OnListenCardNoEnterCommand;

        #endregion

        #region プロパティ
        /// <summary>
        /// ルームステータスDataGrid用のソース
        /// </summary>
        public ObservableCollection<RoomStatusViewModel> SourceRoomStatus { get => _SourceRoomStatus; set => _SourceRoomStatus = value; }
        /// <summary>
        /// 開閉房用のソース
        /// </summary>
        public ObservableCollection<RoomInfoViewModel> SourceRoomInfo { get => _SourceRoomInfo; set => _SourceRoomInfo = value; }
        /// <summary>
        /// Floorコンボボックス用のソース
        /// </summary>
        public ObservableCollection<RoomFloorViewModel> SourceRoomFloors { get => _SourceRoomFloors; set => _SourceRoomFloors = value; }
        /// <summary>
        /// RoomTypeコンボボックス用のソース
        /// </summary>
        public ObservableCollection<RoomTypeViewModel> SourceRoomType { get => _SourceRoomType; set => _SourceRoomType = value; }
        /// <summary>
        /// OverTimレベルコンボボックス用のソース
        /// </summary>
        public ObservableCollection<RoomOverTimeViewModel> SourceRoomOverTime { get => _SourceRoomOverTime; set => _SourceRoomOverTime = value; }
        /// <summary>
        /// 部屋タイプコンボボックス用のソース
        /// </summary>
        public ObservableCollection<RoomComeTypeViewModel> SourceComeType { get => _SourceComeType; set => _SourceComeType = value; }
        /// <summary>
        /// 相部屋情報
        /// </summary>
        public ObservableCollection<GroupRoomViewModel> SourceGroupRoom { get => _SourceGroupRoom; set => _SourceGroupRoom = value; }
        /// <summary>
        /// 部屋機能選択用ソース
        /// </summary>
        public ObservableCollection<FuncViewModel> SourceFuncs { get => _SourceFuncs; set => _SourceFuncs = value; }
        /// <summary>
        /// 部屋機能選択用ソース
        /// </summary>
        public ObservableCollection<RoomFeatureViewModel> SourceFeature { get => _SourceFeature; set => _SourceFeature = value; }
        /// <summary>
        /// SelectFunc部屋の番号
        /// </summary>
        public FuncViewModel SelectFunc { get => _SelectFunc; set => _SelectFunc = value; }
        /// <summary>
        /// 検索用 RoomNo
        /// </summary>
        public string SearchRoomNo { get => _SearchRoomNo; set => _SearchRoomNo = value; }
        /// <summary>
        /// 検索用 Card
        /// </summary>
        public string SearchCardNo { get => _SearchCardNo; set => _SearchCardNo = value; }
        /// <summary>
        /// クリアコマンド用フラグ
        /// FALSE：ルーム選択中にしない
        /// TRUE :　ルーム選択中にタップ
        /// </summary>
        public string IsVisKfMode { get => _IsVisKfMode; }

        /// <summary>
        /// 選択している開閉房情報
        /// </summary>
        public RoomInfoViewModel SelectItem { get => _SelectItem; set => _SelectItem = value; }

        /// <summary>
        /// 音声データ格納
        /// </summary>
        public ConcurrentQueue<Dictionary<string, object>> DataVoiceList { get => _DataVoiceList; set => _DataVoiceList = value; }

        /// <summary>
        /// 店頭BOX情報
        /// </summary>
        public List<BBA01.Models.FoodCtrlRoomInfoModel> FoodCtrlRoom { get => _FoodCtrlRoom; set => _FoodCtrlRoom = value; }

        /// <summary>
        /// 開閉房サブサービス
        /// </summary>
        public IBBA01Service bba01Service { get => _BBA01Service; set => _BBA01Service = value; }
        /// <summary>
        /// 開閉房サブサービス
        /// </summary>
        public DRAROTRA.IServices.IBAA01Service baa01Service { get => _BAA01Service; set => _BAA01Service = value; }
        /// <summary>
        /// Mqttサービス
        /// </summary>
        private BN_Utils.Utils.MqttNetApi MqttApi { get => _MqttApi; set => _MqttApi = value; }

        /// <summary>
        /// 部屋全体のクリアコマンド
        /// </summary>
        public DelegateCommand OnClickClearCommand { get => _OnClickClearCommand; set => _OnClickClearCommand = value; }

        /// <summary>
        /// CloseRoomEstablish画面　カードへ入力
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get => _OnListenEnterCommand; set => _OnListenEnterCommand = value; }

        /// <summary>
        /// EnterRoom画面の部屋CardNo入力完了時に実行
        /// </summary>
        public DelegateCommand OnListenCardNoEnterCommand { get => _OnListenCardNoEnterCommand; set => _OnListenCardNoEnterCommand = value; }

        /// <summary>
        /// snackbar
        /// </summary>
        public Snackbar snackbar { get; set; }

        /// <summary>
        /// Top margin in device-independent units. It stays 0 until OnLoadView parses it from
        /// control info, and GetTopFrom returns it when the view's Margin is set.
        /// </summary>
        private double _MarginTop = 0;

        /// <summary>
        /// Callback passed in through the constructor and kept for other parts of the class.
        /// </summary>
        public Action<bool> funcMethod { get; set; }

        /// <summary>
        /// Static, so every instance of this view model shares one list of warning notice views.
        /// </summary>
        public static List<Views.OpenRoom2.KfWornNoticeView> WornNoticeList = new List<Views.OpenRoom2.KfWornNoticeView>();

        /// <summary>
        /// Mode value taken from the constructor's codeMode argument, 0 when none is given.
        /// </summary>
        public int CodeMode { get; set; } = 0;
        /// <summary>
        /// Selects the MQTT configuration slot. InitMqtt uses it in GetInstance, SetMQTTConfigInfo
        /// and the MqttNetApi constructor, so it must hold its final value before InitMqtt runs.
        /// </summary>
        public int mqttClientId { get; set; } = 2;
        #endregion



        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BBA01MainViewModel(Snackbar snackbar, Action<bool> funcMethod = null, int codeMode = 0, int mqttClientId = 2)
        {
            // Assigned before PreProcesss because PreProcesss calls InitMqtt, which reads
            // mqttClientId to choose its configuration.
            this.mqttClientId = mqttClientId;
            // Creates the services and the MQTT client, and registers this instance with the card
            // handlers, before any room data is built.
            PreProcesss();

            // 部屋を初期化
            this.InitRoomStatus();

            // Cleared only after InitRoomStatus has built the status list and run the first filter
            // pass.
            loadLock = false;

            // The snackbar is stored after PreProcesss and InitRoomStatus. ShowErrMsg skips a null
            // snackbar, so a message raised during those steps is never shown.
            this.snackbar = snackbar;
            this.funcMethod = funcMethod;
            this.CodeMode = codeMode;
            this.mqttClientId = mqttClientId;
            // Runs last, once the snackbar, callback and mode are stored.
            this.InitBoard();
        }

        /// <summary>
        /// カードリーダーの受信を開始
        /// </summary>
        public void StartReadingCardMode()
        {
            // Hands this instance, which implements IHandCardExecute, to the card-reader handler
            // so that reads start reaching it.
            ActDllHandler.SetReadMode(this);
        }


        /// <summary>
        /// カードリーダーの受信を終了
        /// </summary>
        public void StopReadingCardMode()
        {
            // Ends the read mode that StartReadingCardMode started.
            ActDllHandler.StopReadMode();
        }

        /// <summary>
        /// 入力値をリーダから取得する
        /// カード取得している間に他の宿泊者も入室させるために、WorldEventでReadCardを記録
        /// </summary>
        /// <param name="value"></param>
        private void OnReadCardWorld(object e)
        {
            // The parameter is whatever Execute received when its dictionary had no FUNCTION key,
            // so it is logged as it is, together with the current search card number.
            LogHelper.Instance.DebugLog("OnMouseLeftButtonUp " + e + " " + this.SearchCardNo);

            // Reads are passed on only while the attached view is a BBA01MainView. In any other
            // state the read is logged and then dropped.
            if (this.view is BBA01MainView)
            {

                // モードごとに追加処理
                var mainV = ((BBA01MainView)this.view);
                // The view decides what the read means for its current mode.
                mainV.CheckListenCardKey(e);
            }

        }


        /// <summary>
        /// SerialPortからの受信 を開始
        /// </summary>
        private async void OnSerialReceived(object e)
        {
            LogHelper.Instance.Log("onSerialReceived 1 ");
            // Starts unsignalled, so WaitOne below returns only after the dispatched block has run
            // the QR command and called Set.
            System.Threading.AutoResetEvent arEvent = new System.Threading.AutoResetEvent(false);

            // After OnUnloadView has set btn_event_qr to null, this handler does nothing.
            if (CommonEvents.btn_event_qr != null)
            {
                // The exact-type test means a control derived from Button would not match, and the
                // command would not run.
                if (CommonEvents.btn_event_qr.GetType() == typeof(Button))
                {
                    LogHelper.Instance.Log("onSerialReceived 2 ");

                    // The call is sent at Send priority and made synchronously, so the QR command
                    // runs ahead of other queued UI work.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, (Action)(() =>
                    {
                        ((Button)CommonEvents.btn_event_qr).Dispatcher.Invoke(() =>
                        {
                            // ReceiveExecute内で実行されるので注意、一時的にフラグをYにする
                            Const.F_POKE_MODE = false;

                            ((Button)CommonEvents.btn_event_qr).Command.Execute(null);
                            // 状態を戻す
                            Const.F_POKE_MODE = true;

                            // Releases the waiting thread only after the command and the flag
                            // restore have both finished.
                            arEvent.Set();
                        });
                    }));

                    // Blocks the receiving thread until the dispatched QR command completes, so
                    // serial data is handled one message at a time.
                    arEvent.WaitOne();
                    LogHelper.Instance.Log("onSerialReceived 3 ");
                }
            }
        }

        /// <summary>
        /// ルームステータスの初期化
        /// </summary>
        public void InitRoomStatus()
        {
            // The collection takes this view model. Each entry is wrapped in a RoomStatusViewModel
            // for the filter grid.
            RoomStatusCollection Items = new RoomStatusCollection(this);
            // SourceRoomStatus must hold at least one entry, because OnClickRoom(null) below
            // indexes element 0.
            this.SourceRoomStatus = new ObservableCollection<RoomStatusViewModel>(Items.Select(p => new RoomStatusViewModel(p)));
            // 部屋全体
            this.OnClickRoom(null);

            // Logged only when the status list was built and the first filter pass started without
            // throwing.
            LogHelper.Instance.Log("ルームステータスの初期化　成功");
        }

        /// <summary>
        /// 画面データの更新
        /// </summary>
        public void UpdateData()
        {
            // Repaints from service data through UpdateRoomList. Reservation and car-port
            // highlighting belong to UpdateData2.
            LogHelper.Instance.Log("画面描画アップデート ");
            // 部屋ステータスリストの更新
            this.UpdateRoomList();
        }


        /// <summary>
        /// 画面データの更新
        /// </summary>
        public void UpdateData2()
        {
            // Repaints from reservation and car-port state through UpdateRoomList2.
            LogHelper.Instance.Log("画面描画アップデート ");
            // 部屋ステータスリストの更新
            this.UpdateRoomList2();
        }

        /// <summary>
        /// 開閉房情報の現在の階層を変更したら 検索を実行する
        /// </summary>
        /// <param name="obj"></param>
        public async void OnSelectedRoomFloor(object obj)
        {
            // The argument is ignored. Visibility is always rebuilt from the selected entries of
            // SourceRoomStatus and SourceRoomOverTime.
            System.Diagnostics.Debug.WriteLine("部屋フロア OnSelectedRoomFloor ");

            // Without the status list there are no filters to apply, so nothing is changed.
            if (this.SourceRoomStatus == null)
            {
                return;
            }



            // The loop runs on a worker task. The async void method returns to its caller at this
            // await, so callers do not wait for the filtering.
            await Task.Factory.StartNew(() =>
            {
                // Every room is tested on its own and written by only one worker, so the items can
                // be updated in parallel.
                Parallel.ForEach(this.SourceRoomInfo, item =>
                {
                    // 現在の表示か、表示条件が一致するか
                    if (this.SourceRoomStatus.Any(n => n.IsSelected == true && n.STATUS.Contains(item.STATUS)))
                    {
                        // The test is a substring check on the selected filter's STATUS. For
                        // example, a filter STATUS of "12" matches both "1" and "12".
                        item.Visible = true;

                    }
                    // 他の条件
                    //（OverTimeレベル==="緑"で表示する）
                    else if (this.SourceRoomOverTime.Any(n => n.IsSelected == true && n.STATUS.Contains(item.OVERTIME_STATUS)))
                    {
                        // The overtime filters are checked only when no selected status filter
                        // matched. A room needs to pass just one of the two tests.
                        item.Visible = true;
                    }
                    // もともと表示しないなら
                    else
                    {
                        // Only hidden rooms are reset. Visible rooms keep the colours and labels
                        // they already had.
                        item.Visible = false;

                        // A hidden room goes back to the plain overtime colours and the GREEN
                        // overtime state.
                        item.OverTimeBackground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.BACKGROUND);
                        item.OverTimeForeground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.FOREGROUND);
                        item.OverTimeStata = RoomOverTimeStatusConst.GREEN;

                        // It also loses its status colour, status name and auto-lock flag, so it
                        // shows no leftover highlight if it becomes visible again.
                        item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                        item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                        item.STATUS_NAME = RoomStatusConst.EMPTY;
                        item.AutoLockFlg = false;
                        item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                        item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);

                    }
                });
            });



        }

        /// <summary>
        /// 開閉房情報の現在の階層を変更したら 検索を実行する
        /// </summary>
        /// <param name="obj"></param>
        public async void OnSelectedRoomType(object obj)
        {
            // Uses the same visibility rule as OnSelectedRoomFloor. A room is visible if a
            // selected status or overtime filter contains its value, and hidden and reset
            // otherwise.
            LogHelper.Instance.DebugLog("部屋タイプ OnSelectedRoomFloor ");

            // Returns early when the status list does not exist yet, which can happen before
            // InitRoomStatus has run.
            if (this.SourceRoomStatus == null)
            {
                LogHelper.Instance.DebugLog("部屋タイプ OnSelectedRoomFloor SourceRoomStatus == null ");
                return;
            }

            // As in OnSelectedRoomFloor, the caller regains control at this await while a worker
            // updates the rooms.
            await Task.Factory.StartNew(() =>
            {
                Parallel.ForEach(this.SourceRoomInfo, item =>
                {
                    // 現在の表示か、表示条件が一致するか
                    if (this.SourceRoomStatus.Any(n => n.IsSelected == true && n.STATUS.Contains(item.STATUS)))
                    {
                        item.Visible = true;

                    }
                    // 他の条件
                    //（OverTimeレベル==="緑"で表示する）
                    else if (this.SourceRoomOverTime.Any(n => n.IsSelected == true && n.STATUS.Contains(item.OVERTIME_STATUS)))
                    {
                        item.Visible = true;
                    }
                    // もともと表示しないなら
                    else
                    {
                        // A room that no selected filter matches is hidden, and its overtime,
                        // status and auto-lock display is reset.
                        item.Visible = false;
                        item.OverTimeBackground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.BACKGROUND);
                        item.OverTimeForeground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.FOREGROUND);
                        item.OverTimeStata = RoomOverTimeStatusConst.GREEN;


                        item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                        item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                        item.STATUS_NAME = RoomStatusConst.EMPTY;
                        item.AutoLockFlg = false;

                        item.AutoLockFgBackGround = (Brush)System.Windows.Application.Current.FindResource(RoomStatusConst.BACKGROUND);
                        item.AutoLockFgForeground = (Brush)System.Windows.Application.Current.FindResource(RoomStatusConst.FOREGROUND);
                    }
                });
            });

        }

        /// <summary>
        /// 部屋クリック時のイベント
        /// </summary>
        public async void OnClickRoom(RoomInfoViewModel roomInfo)
        {
            // roomInfo null means the whole-room filter was clicked. Any other value means a
            // single room tile was clicked.
            LogHelper.Instance.DebugLog("部屋フィルター ");

            if (roomInfo != null)
            {
                // Flips this one room's visibility before the filters are applied again.
                roomInfo.Visible = !roomInfo.Visible;

                // Logs the room's visibility right after it was flipped.
                LogHelper.Instance.DebugLog("ClickRoom --- " + roomInfo.Visible);
            }
            else
            {
                // 部屋全体のクリックを実行
                this.SourceRoomStatus[0].IsSelected = !this.SourceRoomStatus[0].IsSelected;
                // Entry 0 of SourceRoomStatus is the whole-room filter, so this call fails if the
                // list is empty.
                LogHelper.Instance.DebugLog("ClickRoom(部屋全体) --- " + this.SourceRoomStatus[0].IsSelected);
            }

            // This call is not awaited. It returns at its first await, and the visibility pass
            // finishes on a worker after OnClickRoom has returned.
            this.OnSelectedRoomFloor(null);


        }

        /// <summary>
        /// ルームステータスのみの更新
        /// </summary>
        public void UpdateRoomList()
        {
            // Runs synchronously on the caller's thread. It only recolours rooms and does not
            // change visibility.
            System.Diagnostics.Debug.WriteLine("ルームステータスのみの更新 UpdateRoomList --- ");

            // AsNoTraking　をつけないと、キャッシュされて新しい部屋表示が行われない
            var yaoQcCtrlRooms = this.bba01Service.GetFoodCtrlRoomList(new { });
            // With no rows or a null result, nothing is repainted, and every room keeps its
            // previous colours and enabled state.
            if (yaoQcCtrlRooms != null && yaoQcCtrlRooms.Count() > 0)
            {
                // Logs how many rows came back.
                System.Diagnostics.Debug.WriteLine("ルームステータスのみの更新 本日の発注データ取得取る " + yaoQcCtrlRooms.Count());
                // Every room is first reset to the base status colours and then given the special
                // colours that apply to it.
                foreach (var roomInfo in this.SourceRoomInfo)
                {

                    roomInfo.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                    roomInfo.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);

                    // Rooms whose number matches a returned roomNo get the NO_USE colours. For
                    // example, if room 101 is in the result it shows the NO_USE colours, and room
                    // 102 keeps the base colours.
                    if (yaoQcCtrlRooms.Any(n => n.roomNo == roomInfo.ROOM_NO) == true)
                    {
                        roomInfo.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.NO_USE_BACKGROUND);
                        roomInfo.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.NO_USE_FOREGROUND);
                    }


                    // Logs the room's brush, elapsed time and the room itself.
                    LogHelper.Instance.Log(roomInfo.GetBrush() + " " + roomInfo.ELAPSEDTIME + " " + roomInfo);

                    // The status name and auto-lock flag are reset on every room, whether or not
                    // it matched.
                    roomInfo.STATUS_NAME = RoomStatusConst.EMPTY;
                    roomInfo.AutoLockFlg = false;

                    roomInfo.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                    roomInfo.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);

                    // Each overtime state has its own colour pair. A value other than GREEN,
                    // YELLOW or RED leaves the room's overtime colours as they were.
                    switch (roomInfo.OVERTIME_STATUS)
                    {
                        case RoomOverTimeStatusConst.GREEN:
                            roomInfo.OverTimeBackground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.BACKGROUND);
                            roomInfo.OverTimeForeground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.FOREGROUND);
                            roomInfo.OverTimeStata = RoomOverTimeStatusConst.GREEN;
                            break;
                        case RoomOverTimeStatusConst.YELLOW:
                            // YELLOW uses the warning colour pair.
                            roomInfo.OverTimeBackground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.WARNNING_BACKGROUND);
                            roomInfo.OverTimeForeground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.WARNNING_FOREGROUND);
                            roomInfo.OverTimeStata = RoomOverTimeStatusConst.YELLOW;
                            break;
                        case RoomOverTimeStatusConst.RED:
                            // RED uses the danger colour pair.
                            roomInfo.OverTimeBackground = (Brush)System.Windows.Application.Current.FindResource(RoomOverTimeStatusConst.DANGER_BACKGROUND);
                            roomInfo.OverTimeForeground = (Brush)App.Current.FindResource(RoomOverTimeStatusConst.DANGER_FOREGROUND);
                            roomInfo.OverTimeStata = RoomOverTimeStatusConst.RED;
                            break;
                    }

                    // A room can be used only when its cleaning method is M_CLEAN or COM. Any
                    // other value, including null, disables it.
                    roomInfo.IsEnable = roomInfo.CLEAN_METHOD == Const.ROOM_STATUS_CODE.M_CLEAN || roomInfo.CLEAN_METHOD == Const.ROOM_STATUS_CODE.COM;
                }
            }
            else
            {
                // Logs that the service returned nothing.
                System.Diagnostics.Debug.WriteLine("ルームステータスのみの更新 本日の発注データなし");
            }

        }
        /// <summary>
        /// ルームステータスのみの更新
        /// </summary>
        public void UpdateRoomList2()
        {
            // The state decides which branch runs: a non-empty reservation selection comes first,
            // then a car-port order with OrderId greater than 0, and otherwise every room is
            // reset.
            System.Diagnostics.Debug.WriteLine("ルームステータスのみの更新 UpdateRoomList2 ---  ");

            // Alias of this. The lambdas use it to read RoomCtrlAutoLock.
            var optCfg = this;
            // 現在KfStartを表示している場合
            if (RsvNoController.SelectedRsvNoList.Count > 0)
            {
                // 選択されている部屋のみ変更する
                Task.Factory.StartNew(() =>
                {
                    // Runs inside a task that is not awaited, so UpdateRoomList2 returns before
                    // this recolouring finishes.
                    Parallel.ForEach(this.SourceRoomInfo, item =>
                    {
                        // The selected room, and any room that shares its non-blank GROUP_ROOM_NO,
                        // is reset to plain. A blank group number links no rooms together.
                        if (SelectItem != null &&
                        (this.SelectItem.ROOM_NO == item.ROOM_NO ||
                        (!string.IsNullOrWhiteSpace(this.SelectItem.GROUP_ROOM_NO) && this.SelectItem.GROUP_ROOM_NO == item.GROUP_ROOM_NO)))
                        {
                            item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                            item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                            item.STATUS_NAME = RoomStatusConst.EMPTY;
                            item.AutoLockFlg = false;

                            item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                            item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);

                        }
                        else
                        {
                            // Only reservations marked SelectMode 1 cause highlighting. If none
                            // exists, every other room is reset.
                            if (RsvNoController.HashSetRsvNo.Any(n => n.SelectMode == 1))
                            {
                                // Min is called only after Any has found an entry, so the set is
                                // never empty at this point.
                                System.Diagnostics.Debug.WriteLine("d UpdateRoomList2 " + RsvNoController.HashSetRsvNo.Min());
                                // 最新の予約のみ、色をつける
                                if (item.ROOM_NO == RsvNoController.HashSetRsvNo.Min().RoomNo && RsvNoController.SelectedRsvNoList.Contains(item.RSV_NO))
                                {
                                    // Only one room is marked: the RoomNo of the smallest
                                    // reservation entry, and only when its RSV_NO is among the
                                    // selected reservations. The room gets orange colours and the
                                    // ASSIGNMENT label.
                                    item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.ORANGE);
                                    item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                                    item.STATUS_NAME = RoomStatusConst.ASSIGNMENT;

                                    item.AutoLockFlg = false;

                                    // Auto-lock is taken from RoomCtrlAutoLock only while the
                                    // KF_ORDER function is selected. Otherwise it stays false.
                                    if (SelectFunc != null && FuncConst.KF_ORDER == SelectFunc.Function)
                                    {
                                        item.AutoLockFlg = optCfg.RoomCtrlAutoLock;
                                    }

                                    item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                    item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);

                                }
                                else
                                {
                                    // Rooms that do not meet both conditions are reset to plain.
                                    item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                    item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                                    item.STATUS_NAME = RoomStatusConst.EMPTY;
                                    item.AutoLockFlg = false;

                                    item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                    item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                                }
                            }
                            else
                            {
                                // No SelectMode 1 reservation exists, so every room other than the
                                // selected one is reset.
                                item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                                item.STATUS_NAME = RoomStatusConst.EMPTY;
                                item.AutoLockFlg = false;

                                item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                            }
                        }
                    });
                });
            }
            else if (Const.CarPort.OrderId > 0)
            {
                // 選択されている部屋のみ変更する
                Task.Factory.StartNew(() =>
                {
                    // Also runs inside a task that is not awaited.
                    Parallel.ForEach(this.SourceRoomInfo, item =>
                    {
                        // In car-port mode only the room number is compared. Group rooms are not
                        // linked here.
                        if (this.SelectItem != null && this.SelectItem.ROOM_NO == item.ROOM_NO)
                        {
                            item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                            item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                            item.STATUS_NAME = RoomStatusConst.EMPTY;
                            item.AutoLockFlg = false;

                            item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                            item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                        }
                        else
                        {
                            // The room whose ROOM_UID equals the car-port RoomUid is the one
                            // highlighted.
                            if (item.ROOM_UID == Const.CarPort.RoomUid)
                            {
                                // Marked orange with the ASSIGNMENT label, the same as a
                                // reservation highlight.
                                item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.ORANGE);
                                item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                                item.STATUS_NAME = RoomStatusConst.ASSIGNMENT;

                                item.AutoLockFlg = false;
                                // Here too auto-lock follows RoomCtrlAutoLock only under the
                                // KF_ORDER function.
                                if (SelectFunc != null && FuncConst.KF_ORDER == SelectFunc.Function)
                                {
                                    item.AutoLockFlg = optCfg.RoomCtrlAutoLock;
                                }

                                item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                            }
                            else
                            {
                                // Every other room is reset to plain.
                                item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                                item.STATUS_NAME = RoomStatusConst.EMPTY;
                                item.AutoLockFlg = false;

                                item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                                item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                            }
                        }

                    });
                });
            }
            else
            {
                // No reservation and no order exists. This loop runs synchronously and blocks the
                // caller until every room is reset.
                Parallel.ForEach(this.SourceRoomInfo, item =>
                {
                    item.StatusBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                    item.StatusForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);
                    item.STATUS_NAME = RoomStatusConst.EMPTY;
                    item.AutoLockFlg = false;

                    item.AutoLockFgBackGround = (Brush)App.Current.FindResource(RoomStatusConst.BACKGROUND);
                    item.AutoLockFgForeground = (Brush)App.Current.FindResource(RoomStatusConst.FOREGROUND);

                });
            }

        }


        /// <summary>
        /// Mqtt 動作中確認
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        public void MqttExecute(string topic, string payload)
        {
            // Leaves the caller's thread at once. The topic and payload are not used to decide
            // anything.
            Task.Run(async () =>
            {
                try
                {
                    // The snackbar must be changed on the UI thread, so the change is sent through
                    // the dispatcher.
                    await Application.Current.Dispatcher.InvokeAsync(async () =>
                    {
                        // 電文受け付けしない
                        if (this.snackbar != null)
                        {
                            // MQTT用の表示処理
                            this.snackbar.IsActive = false;
                        }
                    });
                }
                catch (Exception ex)
                {

                }
            });
        }

        /// <summary>
        /// Mqttを開始する
        /// </summary>
        public void InitMqtt()
        {
            // Can be called again. Any earlier client is closed before a new one is built.
            Debug.WriteLine("InitMqtt Mqtt ");
            // 以前のmqttを削除して、改めて作る
            if (this._MqttApi != null)
            {
                // The publish and subscribe clients are closed and the field set to null, so two
                // live clients never exist at once.
                Debug.WriteLine("InitMqtt _MqttApi--- ");
                this._MqttApi.ClosePublishClient();
                this._MqttApi.CloseSubscribeClient();
                this._MqttApi = null;
            }

            Debug.WriteLine("InitMqtt BBA01MainViewModel ConnectionServer --- ");
            // Gets the configuration object for this view model's client id, then adds a
            // room-status topic model to its topics.
            var opt = BN_Utils.Utils.MqttNetApi.MqttConfigOption.GetInstance(this.mqttClientId);
            opt.Topics.Add(new Models.KfMqttNetModel());
            // The broker settings are applied before the handlers below are attached.
            this.SetMqttServer(opt);
            // Connect and disconnect only write debug output. No reconnect or state change happens
            // here.
            opt.HasConnectMsg = (s, e) => System.Diagnostics.Debug.WriteLine($"InitMqtt【electron】 Connected successfully with MQTT Brokers.");
            // 切断時のイベント受信イベントを登録
            opt.HasDisConnectMsg = (s, e) => System.Diagnostics.Debug.WriteLine($"InitMqtt 開房MqttApi【electron】 Disconnected.");


            // Each incoming message is handled on a worker task, so the MQTT receive callback
            // returns at once.
            opt.ReceviceMsg =
                (s, e) =>
                {
                    Task.Run(() =>
                    {
                        Debug.WriteLine("!!!!! InitMqtt Remote接続　ReceviceMsg " + s.Topic);
                        // Only published messages whose topic ends with the room-status name are
                        // processed. Every other topic is logged and ignored.
                        if (s.Topic.EndsWith(BN_Base.Comm.Common.mqttRoomStatus) && e.IsPublish)
                        {
                            // The topic object is cast to KfMqttNetModel, the type added to Topics
                            // above, and the raw payload is stored on it.
                            KfMqttNetModel mqttmodel = (KfMqttNetModel)s;
                            mqttmodel.SetPayload(e.ApplicationMessage.Payload);

                            System.Diagnostics.Debug.WriteLine("!!!!! InitMqtt MQTT " + BN_Base.Comm.Common.mqttRoomStatus);

                            Debug.WriteLine("!! !  UpdateFuncType.U_OPENCLOSE_ROOM_HEADNow!! 10 -------");

                            // While UpdateRoomHeadNow is true, incoming status messages do not
                            // start a refresh.
                            if (this.UpdateRoomHeadNow == false)
                            {
                                // The catch covers only queuing the operation. An exception inside
                                // the queued block surfaces on the dispatcher, not here.
                                try
                                {
                                    // リフレッシュイベントを実行
                                    System.Windows.Threading.DispatcherOperation result = Application.Current.Dispatcher.InvokeAsync(() =>
                                    {
                                        // Logs the current UpdateFunc and its bits shared with
                                        // U_OPENCLOSE_ROOM_HEAD2.
                                        System.Diagnostics.Debug.WriteLine("!!! 3 View0 now !! 12 " + CommonEvents.UpdateFunc + " " + ((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD2 & CommonEvents.UpdateFunc));

                                        // UpdateFunc must equal one of the three values exactly.
                                        // Any other value, including a combination of flags,
                                        // causes no refresh.
                                        if (CommonEvents.UpdateFunc == (int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD)
                                        {
                                            if (this.view is BBA01MainView)
                                            {
                                                System.Diagnostics.Debug.WriteLine("!!! 4 Update RSTFULL start ");

                                                // The header refresh runs only while the view is a
                                                // BBA01MainView.
                                                CommonEvents.RefreshPartialView((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD, false, new EventArgs());

                                                System.Diagnostics.Debug.WriteLine("!!! 5 Update RSTFULL end ");
                                            }

                                        }
                                        else if (CommonEvents.UpdateFunc == (int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD2)
                                        {
                                            if (this.view is BBA01MainView)
                                            {
                                                System.Diagnostics.Debug.WriteLine("!!! 4 Update RSTFULL start 2");

                                                // Same refresh, using the HEAD2 code.
                                                CommonEvents.RefreshPartialView((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD2, false, new EventArgs());

                                                System.Diagnostics.Debug.WriteLine("!!! 5 Update RSTFULL end 2");
                                            }

                                        }
                                        else if (CommonEvents.UpdateFunc == (int)UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH)
                                        {
                                            // A full refresh runs the command of the shared
                                            // management button.
                                            if (this.view is BBA01MainView)
                                            {

                                                // Written before the management button's command
                                                // runs.
                                                System.Diagnostics.Debug.WriteLine("!!!UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH");

                                                ((Button)CommonEvents.btn_event_kanri).Dispatcher.Invoke(() =>
                                                {
                                                    ((Button)CommonEvents.btn_event_kanri).Command.Execute(null);
                                                });


                                                // Written after the management button's command
                                                // returns.
                                                System.Diagnostics.Debug.WriteLine("!!!UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH END ");

                                            }
                                        }


                                        // Last step of the queued refresh block.
                                        Debug.WriteLine("!!1 View0 now false 15");

                                    }, DispatcherPriority.Send);

                                    // Written as soon as the refresh is queued, which can be
                                    // before it runs.
                                    Debug.WriteLine("!!1 View0 now false 17");

                                }
                                catch
                                {
                                    // Reached only if queuing on the dispatcher throws.
                                    Debug.WriteLine("!!1 View0 now false 18");
                                }
                            }

                        }
                        Debug.WriteLine("InitMqtt Remote接続　ReceviceMsg end");
                    });
                };

            // The completed configuration is registered under the client id before the client
            // object is created.
            BN_Utils.Utils.MqttNetApi.SetMQTTConfigInfo(this.mqttClientId, opt);

            // Written before the new client is created and started.
            Debug.WriteLine("!!! InitMqtt MqttApi Init ");

            // タイムアウトを3秒 が良いかと思います
            _MqttApi = new BN_Utils.Utils.MqttNetApi(this.mqttClientId, 3.0, true);
            // Starts the new client, which uses the configuration registered above.
            _MqttApi.Init();

        }

        /// <summary>
        /// Mqttを終了する
        /// </summary>
        public void StopMqtt()
        {
            // Tears down the same clients that InitMqtt created.
            Debug.WriteLine("StopMqtt Mqtt ");

            // A second call finds the field already null and does nothing.
            if (this._MqttApi != null)
            {
                Debug.WriteLine("StopMqtt _MqttApi--- ");

                this._MqttApi.ClosePublishClient();
                this._MqttApi.CloseSubscribeClient();
                // The field is set to null so that a later InitMqtt starts from a clean state.
                this._MqttApi = null;
            }

        }

        /// <summary>
        /// メッセージを表示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg, bool isFlg = false)
        {
            // Can be called from any thread. The message is queued on the UI dispatcher and the
            // method returns immediately.
            Task.Run(async () =>
            {
                try
                {
                    // The isFlg argument does not change anything here.
                    await Application.Current.Dispatcher.InvokeAsync(async () =>
                    {
                        // 電文受け付けしない
                        if (this.snackbar != null)
                        {
                            // The message is queued first, then the snackbar is shown.
                            this.snackbar.MessageQueue.Enqueue(msg);
                            this.snackbar.IsActive = true;
                            // Logged only when the snackbar existed and the message was queued.
                            LogHelper.Instance.DebugLog("ShowErrMsg --- ");
                        }
                    });
                }
                catch (Exception ex)
                {

                }
            });
        }

        /// <summary>
        /// 自webView以外の画面で必要な処理
        /// </summary>
        private void PreProcesss()
        {
            // URL取得 フォルダ作成がある 先に実行
            this.GetControlUrl();

            // DB接続ユーティリティクラスの生成（SQL文の取得）
            this.bba01Service = new BBA01Service();
            // Both services are created before InitMqtt and before any handler registration, so
            // callbacks that arrive early can use them.
            this.baa01Service = new DRAROTRA.IServices.BAA01Service.BAA01Service();
            // Starts as an empty thread-safe queue.
            this._DataVoiceList = new ConcurrentQueue<Dictionary<string, object>>();

            //Mqttを開く処理
            this.InitMqtt();

            // This instance becomes the receiver for hand-terminal parameters, which arrive at
            // Execute.
            ActDllHandler.Execute = this;
            // Staff card reads are routed to StaffExecute.
            StaffCardHandler.SetReadMode(this);
        }

        /// <summary>
        /// リモート機能　手持端末　受信時実行用
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // The whole parameter dictionary is logged as JSON.
            LogHelper.Instance.Log("開閉房 Execute " + JsonConvert.SerializeObject(parameters));

            // Stays false for every FUNCTION message. Only the card-read path below returns true.
            bool response = false;
            // A FUNCTION key marks a command. Without one, the dictionary is treated as a card
            // read.
            if (parameters.ContainsKey(Const.KF_PARAMETERS.FUNCTION) == true)
            {
                // The value must not be null, because ToString is called on it.
                string function = parameters[Const.KF_PARAMETERS.FUNCTION].ToString();
                // An unknown function value matches no case, and Execute returns false without
                // doing anything.
                switch (function)
                {
                    // Requests a status refresh from the hand terminal.
                    case Const.KF_PARAMETERS_FUNCTION.UPDATE_STATUS:
                        {
                            // Logged before the refresh is queued.
                            Debug.WriteLine("地上Execute　-------");

                            // リフレッシュイベントを実行
                            System.Windows.Threading.DispatcherOperation result = Application.Current.Dispatcher.InvokeAsync(() =>
                            {

                                // Logs UpdateFunc and its bits shared with U_OPENCLOSE_ROOM_HEAD2.
                                Debug.WriteLine("!!! 3 地上Execute View0 now --- 12 " + CommonEvents.UpdateFunc + " " + ((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD2 & CommonEvents.UpdateFunc));

                                // Unlike the MQTT handler, this branch tests flag bits with a
                                // mask, so a value carrying extra bits still matches. Because HEAD
                                // is tested first, it wins when UpdateFunc holds both HEAD's and
                                // HEAD2's bits.
                                if (((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD & CommonEvents.UpdateFunc) == (int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD)
                                {
                                    // The refresh runs only while the view is a BBA01MainView.
                                    if (this.view is BBA01MainView)
                                    {
                                        Debug.WriteLine("!1 地上Execute Update RSTFULL start --- ");

                                        // Refresh with the HEAD code.
                                        CommonEvents.RefreshPartialView((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD, false, new EventArgs());

                                        Debug.WriteLine("!!! 2 地上Execute Update RSTFULL end --- ");
                                    }

                                }
                                else if (((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD2 & CommonEvents.UpdateFunc) == (int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD2)
                                {
                                    // Reached only when the HEAD bits are not all set.
                                    if (this.view is BBA01MainView)
                                    {
                                        Debug.WriteLine("!!! 4 地上Execute Update RSTFULL start 2 ---  ");

                                        // Refresh with the HEAD2 code.
                                        CommonEvents.RefreshPartialView((int)UpdateFuncType.U_OPENCLOSE_ROOM_HEAD2, false, new EventArgs());

                                        Debug.WriteLine("!!! 5 地上Execute Update RSTFULL end 2 ---  ");
                                    }

                                }
                                else if (((int)UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH & CommonEvents.UpdateFunc) == (int)UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH)
                                {
                                    // Full refresh, the last bit pattern checked.
                                    if (this.view is BBA01MainView)
                                    {

                                        // Written before the management button's command runs.
                                        Debug.WriteLine("!!!UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH --- ");

                                        ((Button)CommonEvents.btn_event_kanri).Dispatcher.Invoke(() =>
                                        {
                                            ((Button)CommonEvents.btn_event_kanri).Command.Execute(null);
                                        });


                                        // Written after the management button's command returns.
                                        Debug.WriteLine("!!!UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH END  --- " + CommonEvents.UpdateFunc);

                                    }
                                    else
                                    {
                                        // Logged when a full refresh is asked for while the view
                                        // is not a BBA01MainView. Nothing is refreshed.
                                        Debug.WriteLine("!!!UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH END2  --- " + CommonEvents.UpdateFunc);
                                    }


                                }


                                // Last step of the queued block.
                                Debug.WriteLine("①!!1 View0 now false 15 --- ");
                            }, DispatcherPriority.Send);


                            // Written right after queuing. Execute does not wait for the refresh.
                            Debug.WriteLine("!!1 View0 now false p 17 --- ");
                            // Returns false, even though a refresh was queued.
                            break;
                        }
                    // Passes the parameters to UpdateStatus. The callback then runs the QR
                    // button's command, the same way OnSerialReceived does.
                    case Const.KF_PARAMETERS_FUNCTION.KFROOM_ERR:
                        {
                            // The callback is given to UpdateStatus, so when and whether it runs
                            // depends on UpdateStatus.
                            this.UpdateStatus(parameters, e =>
                            {
                                // Blocks the callback's thread until the QR command has run on the
                                // UI thread.
                                System.Threading.AutoResetEvent arEvent = new System.Threading.AutoResetEvent(false);

                                // A null QR button, as after OnUnloadView, makes the callback do
                                // nothing.
                                if (CommonEvents.btn_event_qr != null)
                                {
                                    // Only an object whose type is exactly Button is used.
                                    if (CommonEvents.btn_event_qr.GetType() == typeof(Button))
                                    {
                                        // The command is invoked synchronously at Send priority.
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, (Action)(() =>
                                        {
                                            ((Button)CommonEvents.btn_event_qr).Dispatcher.Invoke(() =>
                                            {
                                                // ReceiveExecute内で実行されるので注意、一時的にフラグをYにする
                                                Const.F_POKE_MODE = false;

                                                ((Button)CommonEvents.btn_event_qr).Command.Execute(null);
                                                // 状態を戻す
                                                Const.F_POKE_MODE = true;

                                                // Signals only after the flag has been set back to
                                                // true.
                                                arEvent.Set();
                                            });
                                        }));

                                        // Waits for the signal from the dispatched block.
                                        arEvent.WaitOne();
                                    }
                                }


                            });





                            // Like every FUNCTION case, this one returns false.
                            break;
                        }
                }



            }
            else
            {
                // 手牌: 房态显示该手牌的房间
                this.OnReadCardWorld(parameters);
                // Only a card read reports true to the caller.
                response = true;
            }



            // Returns true only when the parameters had no FUNCTION key.
            return response;
        }

        #region 手持カードの処理
        /// <summary>
        /// リモート機能　手持端末　受信時実行用
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        public void StaffExecute(string rfid)
        {
            // Logs the current receive mode.
            LogHelper.Instance.DebugLog("開閉房 StaffExecute " + StaffReceviceMode);
            // 秘書カードの受信の場合
            if (this.view != null)
            {
                // レセプトチェック時
                if (StaffReceviceMode == StaffConst.RECEVICE_MODE.RECECEPT_CHANGE)
                {

                    // rfid must be non-empty, because its first character picks the path. A
                    // management card must also be at least 11 characters long, since characters 1
                    // to 10 are taken as the staff code.
                    if (rfid.Substring(0, 1) == StaffConst.KF_KANRI)
                    {
                        // 開閉房からは秘書カードの部屋情報はないため 仕方なく作ります

                        // 管理者カードの場合は権限を付与する
                        string staff_cd = rfid.Substring(1, 10);
                        // A management card carries no room list, so a list with one entry at key
                        // 0 is built that holds only the staff code in msg.
                        Dictionary<int, StaffRoomModel> roomList = new Dictionary<int, StaffRoomModel>();
                        // Key 0 holds the only entry.
                        roomList[0] = new StaffRoomModel();
                        // msg holds the staff code taken from the card.
                        roomList[0].msg = staff_cd;

                        // コール
                        if (CommonEvents.btn_call_staff_event != null)
                        {
                            ((Button)CommonEvents.btn_call_staff_event).Dispatcher.Invoke(() =>
                            {
                                ((Button)CommonEvents.btn_call_staff_event).Command.Execute(roomList);

                                // Alias of this, used for the commit check.
                                BBA01MainViewModel viewModel = this;
                                // The commit check runs inside the dispatcher call, after the
                                // staff command. The room list is reloaded only when the check
                                // returns true.
                                if (viewModel.CheckCommitProcess(rfid))
                                {
                                    // Reloads the room list after a successful commit.
                                    this.ReloadRoomList();
                                }
                            });
                        }
                    }
                    // 受理申込書のみ在席情報を取得する
                    else
                    {
                        // On this path rfid holds JSON text rather than a card number. Invalid
                        // JSON makes the deserializer throw.
                        Dictionary<int, StaffRoomModel> roomList = null;

                        // A check-out payload is a whole dictionary of rooms keyed by number.
                        // Every other receipt type is a single room object.
                        if (CurrentRceceptCheckType == StaffConst.RECECEPT_CHANGE_TYPE.CHECK_OUT)
                        {
                            // The check-out payload is read as the full room dictionary.
                            roomList = JsonConvert.DeserializeObject<Dictionary<int, StaffRoomModel>>(rfid);
                        }
                        else
                        {
                            // A single room is wrapped at key 0, so the staff command always
                            // receives the same dictionary shape.
                            roomList = new Dictionary<int, StaffRoomModel>();
                            // Reads the single room object from the JSON.
                            StaffRoomModel viewModel = JsonConvert.DeserializeObject<StaffRoomModel>(rfid);
                            roomList[0] = viewModel;

                        }
                        // コール
                        if (CommonEvents.btn_call_staff_event != null)
                        {
                            ((Button)CommonEvents.btn_call_staff_event).Dispatcher.Invoke(() =>
                            {
                                ((Button)CommonEvents.btn_call_staff_event).Command.Execute(roomList);

                                // Alias of this, used for the commit check.
                                BBA01MainViewModel viewModel = this;
                                // Same order as the management path: the command runs first, then
                                // the commit check, then a reload if the check passed.
                                if (viewModel.CheckCommitProcess(rfid))
                                {
                                    // Reloads the room list after a successful commit.
                                    this.ReloadRoomList();
                                }
                            });
                        }
                    }
                    // In receipt-change mode the method ends here. If the staff button is null,
                    // neither the command nor the commit check runs.
                    return;
                }
            }
            // 员工卡: 房态显示该员工的房间
            this.CheckCommitProcess(rfid);
        }

        /// <summary>
        /// CloseRoomEstablish画面　カードへの入力完了時に実行
        /// </summary>
        private void OnListenCardNoEnter()
        {
            // コール
            ((Button)CommonEvents.btn_event).Dispatcher.Invoke(() =>
            {
                ((Button)CommonEvents.btn_event).Command.Execute(RoomCardView.Create(this.NowUser.CARD_NO, this.NowUser.CARD_FG));

                // カードをクリアする
                this.NowUser.CARD_NO = string.Empty;
                // The card is cleared only after RoomCardView.Create has read both values, and
                // only after the command has run.
                NowUser.CARD_FG = string.Empty;

            });


            // リフレッシュイベントを実行
            ((Button)CommonEvents.btn_event_kanri).Dispatcher.Invoke(() =>
            {
                // The management refresh gets the current function when one is selected, and null
                // otherwise. Like the cast above, it needs the shared buttons, which OnUnloadView
                // sets to null.
                if (this.NowSelectFunc != null)
                {
                    ((Button)CommonEvents.btn_event_kanri).Command.Execute(this.NowSelectFunc);
                }
                else
                {
                    ((Button)CommonEvents.btn_event_kanri).Command.Execute(null);
                }
            });


        }

        /// <summary>
        /// 機能ボタンのイベント
        /// </summary>
        /// <param name="obj"></param>
        private void SelectedFuncEvent(FuncViewModel e)
        {
            // A null function only updates the clear command's enabled state.
            if (e != null)
            {
                // Setting the mode to "Hidden" hides the room-selection mode while a function is
                // chosen.
                this._IsVisKfMode = "Hidden";
                // 選択部屋解除
                this.SelectItem = null;

                // Raised after SelectItem is cleared, so the clear button's enabled state reflects
                // that no room is selected.
                this.OnClickClearCommand.RaiseCanExecuteChanged();
                // A search text of two characters or fewer is cleared, while a longer one is kept.
                // For example "12" becomes empty and "123" stays.
                if (this.SearchRoomNo != null && this.SearchRoomNo.Length <= 2)
                {
                    // The short search text is cleared.
                    this.SearchRoomNo = string.Empty;
                }


                // Only the KF_ORDER function opens the detail view at once.
                if (FuncConst.KF_ORDER == e.Function)
                {
                    // An empty room id is passed because no room is selected at this point.
                    this.OnShowKfDetail("");

                }
            }
            else
            {
                // Runs when no function was given.
                this.OnClickClearCommand.RaiseCanExecuteChanged();
            }

        }
        #endregion


        /// <summary>
        /// 詳細画面を表示
        /// </summary>
        /// <param name="roomUid"></param>
        public void OnShowKfDetail(string roomUid)
        {
            // KfOrderViewの場合は画面を再描画する
            if (this.view is BBA01MainView
                || (this.view is BBA01MainView
                && CommonEvents.UpdateFunc == (int)UpdateFuncType.U_OPENCLOSE_ALLDATA_REFRESH)
                )
            {
                // Logged before the detail dialog opens.
                System.Diagnostics.Debug.WriteLine("=> 開閉房 詳細画面へ");

                // The detail dialog opens only while the view is a BBA01MainView.
                var KfStartV1 = new Views.OpenRoom2.KfDetailView(roomUid);
                // ShowDialog is modal and blocks this call until the dialog is closed.
                KfStartV1.ShowDialog();
            }
        }

        /// <summary>
        ///　topの位置を返却する
        /// </summary>
        /// <param name="obj"></param>
        public double GetTopFrom()
        {
            // Read by OnLoadView to set the view's top margin.
            return this._MarginTop;
        }


        /// <summary>
        /// 画面の読み込み
        /// </summary>
        /// <param name="e"></param>
        /// <param name="m"></param>
        private void OnLoadBBA01View(object e, EventArgs m)
        {
            // Passes the load on to the view's OnLoadView when the view is a BBA01MainView, and
            // ignores it otherwise.
            if (this.view is BBA01MainView)
            {
                ((BBA01MainView)this.view).OnLoadView();
            }
            else if (this.view is BBA01MainView)
            {
                ((BBA01MainView)this.view).OnLoadView();
            }
            else if (this.view is BBA01MainView)
            {
                ((BBA01MainView)this.view).OnLoadView();
            }

        }


        /// <summary>
        /// 画面の読み込み完了時
        /// </summary>
        public void OnLoadView()
        {
            // With car ports configured, the margin is read from "SpMargin". Otherwise it is read
            // from "WebVMargin".
            if (Const.CarPort.PortNum > 0)
            {
                // If parsing fails, TryParse sets the margin to 0. For example "12.5" gives 12.5
                // and "abc" gives 0.
                double.TryParse(this.GetControlInfo("SpMargin"), out this._MarginTop);

            }
            else
            {


                // The same TryParse rule applies to the other key.
                double.TryParse(this.GetControlInfo("WebVMargin"), out this._MarginTop);

            }

            // Only the top of the view's margin is set. The other sides are 0.
            this.view.Margin = new Thickness(0, this.GetTopFrom(), 0, 0);

            // Logged once the margin has been applied.
            LogHelper.Instance.Log("OnLoadView 開半房 ");

            // 画面描画アップデートを実行
            this.UpdateData();

            // Logged before the reservation selection is cleared below.
            LogHelper.Instance.Log(" 送信した予約番号 a " + RsvNoController.SelectedRsvNoList.Count);

            // 相部屋を選択する
            this.UpdateRoomType(StayType.Group);
            // 法人を選択する
            this.UpdateRoomType(StayType.CooperationGroup);


            // 部屋クリア
            this.SearchRoomNo = string.Empty;
            // Raised after the search text is cleared, so the clear button's state matches.
            this.OnClickClearCommand.RaiseCanExecuteChanged();

            // 機能クリア
            this.CheckAfterCarPortMode();

            // 受信情報クリア
            RsvNoController.SelectedRsvNoList.Clear();
            // The cleared list is also swapped for a new one, so any code still holding the old
            // reference sees it empty.
            RsvNoController.SelectedRsvNoList = new List<string>();
            // Clears the set of received reservation numbers.
            RsvNoController.HashSetRsvNo.Clear();

            // 路上用
            Const.CarPort.ResetQrNumVal();
            // Resets the car-port state. Since the reservation selection is now empty, the later
            // UpdateData2 skips its reservation branch, and its branch depends on CarPort.OrderId
            // after this reset.
            Const.CarPort.Cancel();

            // 予約を再取得
            this.RefreshRooms();
            // ルームステータスを再描画
            this.UpdateData2();
            // ページ数を初期化
            System.Diagnostics.Debug.WriteLine("⑤ ルーム初期化中");
            // Runs last, after the rooms have been fetched and repainted.
            this.Pager.GotoPage(1);
        }

        /// <summary>
        /// 画面の読込解除
        /// </summary>
        public void OnUnloadView()
        {
            // 清掃依頼情報の初期化
            CommonEvents.btn_event = null;
            // 清掃依頼情報の初期化
            CommonEvents.btn_event_kanri = null;

            // 清掃依頼情報の初期化　QR
            CommonEvents.btn_event_qr = null;

            // Clearing these shared references makes the handlers that check for null, such as
            // OnSerialReceived and the KFROOM_ERR callback, do nothing. Handlers that cast without
            // a check must run only while the view is loaded.
            CommonEvents.UCBtnMessage = null;
        }

        /// <summary>
        /// 部屋の結合
        /// </summary>
        /// <param name="r1"></param>
        /// <param name="r2"></param>
        public async void UnionRooms(RoomInfoViewModel r1, RoomInfoViewModel r2)
        {

            // グループ名を採番する
            var groupName = this.CreateUnionGroupNumber(r1.ROOM_NO, r2.ROOM_NO);
            // The service returns a string code for the union of the two room numbers under the
            // new group name.
            var result = await this.baa01Service.HndApiUpdateGroupRoomInfo(r1.ROOM_NO, r2.ROOM_NO, groupName);

            // "0" means success and leads to a refresh. "1" shows REGIST_ALREADY. Any other value,
            // including null, shows REGIST_ERROR.
            if (result == "0" || result == "1")
            {

                // Only a new union reloads group data and publishes a message.
                if (result == "0")
                {
                    // DBを最新にする
                    var res = await this.RequestGroupRoom();
                    // If the group-room reload fails, the method returns with no message and no
                    // publish.
                    if (res == false)
                    {
                        // Leaves without showing a message or publishing.
                        return;
                    }

                    // The success message is queued before the MQTT publish.
                    this.ShowErrMsg(Const.UnionRoomMessage.REGIST_SUCCESS);

                    // 画面の切り替えメッセージ BBA01
                    var parameters = new Dictionary<string, object>()
                    {
                    { Const.UpdMessageParam.WORK_CODE,(int)WorkCodeType.U_ROOM_UNION },
                    { Const.UpdMessageParam.IDEN_CODE,(int)WorkCodeType.U_ROOM_UNION },
                    {Const.MqttPublishApi.PARAM_FUNCTION,
                     Const.MqttPublishFunctionValue.UPDATE_STATUS }
                    };

                    // Logs the parameters before publishing.
                    LogHelper.Instance.Log("UnionRooms start " + JsonConvert.SerializeObject(parameters));
                    // パブリッシュ
                    _ = MqttApi.Publish(Const.MqttPublishApi.UBA01, parameters);
                    // The publish task is discarded, so this line can run before the publish has
                    // finished.
                    LogHelper.Instance.Log("UnionRooms end " + JsonConvert.SerializeObject(parameters));

                    // リフレッシュイベントを実行
                    System.Windows.Threading.DispatcherOperation EnterRoomViewResultAction =
                        Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            // The partial-view refresh is queued at Send priority with the same
                            // parameters that were published.
                            CommonEvents.RefreshPartialView2(parameters, false, new EventArgs());
                        }, DispatcherPriority.Send);

                }
                else
                {
                    // Code "1": no refresh and no publish, only the message.
                    this.ShowErrMsg(Const.UnionRoomMessage.REGIST_ALREADY);
                }
            }
            else
            {
                // Any other result: only the error message.
                this.ShowErrMsg(Const.UnionRoomMessage.REGIST_ERROR);
            }
        }



    }
}
