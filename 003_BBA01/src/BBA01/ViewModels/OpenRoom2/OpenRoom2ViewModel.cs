/*
 * Drives a room-opening screen. It holds the selected room's detail, a list of left-side function
 * buttons whose views are built around this view model, and two card-reading commands. In key
 * mode, OnListenEnterFunc takes a dictionary of card fields, classifies the card number on a
 * worker thread and checks hotel or OAC cards through the BBA01 service. When that check finds a
 * room, it refreshes the room labels, drives the owning window to open the door and write the
 * card, then reloads the detail and re-clicks the selected button. In touch mode,
 * OnTouchAddCardFunc takes a card type number, shows a message for that type and asks the window
 * to open the floor lock for the current room. OnCleanRoom clears the room and ejects the card.
 */
using DRAROTRA.IServices;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BBA01.IServices;
using BBA01.Services;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;
using BBA01.Models;
using BBA01.Views.OpenRoom2;
using MessageBoxDlg.MessageDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;

namespace BBA01.ViewModels.OpenRoom2
{
    public partial class OpenRoom2ViewModel : BaseViewModel
    {
        /// <summary>
        /// 左側功能按鈕列表
        /// </summary>
        private ObservableCollection<FuncButtonViewModel> sourceFuncButton;
        private ObservableCollection<RCardViewModel> sourceRoomHandCard;
        private RoomDetailModel roomDetail;
        private object selectView;
        private string newHandCard;
        private string isShowHandList;
        private FuncButtonViewModel selectFuncButton;
        public ObservableCollection<FuncButtonViewModel> SourceFuncButton 
        {
            get
            {
                return this.sourceFuncButton;
            }
            set
            {
                this.sourceFuncButton = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<RCardViewModel> SourceRoomHandCard 
        {
            get
            {
                return this.sourceRoomHandCard;
            }
            set
            {
                this.sourceRoomHandCard = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Returns the text "true" or "false" rather than a bool: CodeMode 1 gives "true" here and
        /// "false" in IsVisTouchMode. Neither flag is raised when CodeMode changes; bindings
        /// refresh only when SelectView is set.
        /// </summary>
        public string IsVisKeyMode
        {
            get
            {
                return this.CodeMode == 1 ? "true" : "false";
            }
        }
        
        public string IsVisTouchMode 
        { 
            get 
            { 
                return this.CodeMode == 2 ? "true" : "false"; 
            } 
        }

        /// <summary>
        /// 選中的房型
        /// </summary>
        public RoomDetailModel roomModel
        {
            get 
            { 
                return this.roomDetail; 
            }
            set 
            { 
                this.roomDetail = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Computed from roomModel with a placeholder when no room is loaded. The roomModel setter
        /// does not raise RoomNo, RoomFloor or RoomType, so code that changes the room raises these
        /// three names itself.
        /// </summary>
        public string RoomNo 
        {
            get 
            {
                return this.roomModel == null ? "M999" : this.roomModel.roomNo;
            }
        }

        public string RoomFloor 
        {
            get
            {
                return this.roomModel == null ? "FM9" : this.roomModel.floorName;
            }
        }

        /// <summary>
        /// Falls back to a fixed placeholder text when roomModel is null.
        /// </summary>
        public string RoomType
        {
            get
            {
                return this.roomModel == null ? "已滅房" : this.roomModel.roomName;
            }
        }

        public object SelectView 
        { 
            get 
            {
                return this.selectView; 
            }
            set 
            { 
                // The two mode flags are raised here as well, because nothing else notifies them.
                this.selectView = value;
                RaisePropertyChanged();
                RaisePropertyChanged("IsVisKeyMode");
                RaisePropertyChanged("IsVisTouchMode");
            }
        }

        public string NewHandCard 
        { 
            get 
            {
                return this.newHandCard; 
            }
            set 
            { 
                this.newHandCard = value;
                RaisePropertyChanged();
            }
        }

        public string IsShowHandList 
        { 
            get 
            {
                return this.isShowHandList; 
            }
            set 
            { 
                this.isShowHandList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 左側功能按鈕列表選中扭
        /// </summary>
        public FuncButtonViewModel SelectFuncButton 
        { 
            get 
            { 
                return this.selectFuncButton; 
            }
            set 
            { 
                this.selectFuncButton = value;
                RaisePropertyChanged();
            }
        }



        private IBBA01Service bbaService;
        public IBBA01Service bba01Service
        {
            get { return this.bbaService; }
            set { this.bbaService = value; }
        }

        private IBAA01Service baaService;
        public IBAA01Service baa01Service
        {
            get { return this.baaService; }
            set { this.baaService = value; }
        }

        private OpenRoom2View openRoomView;
        public OpenRoom2View view
        {
            get { return this.openRoomView; }
            set { this.openRoomView = value; }
        }

        private DelegateCommand onListenEnterCommand;
        public DelegateCommand OnListenEnterCommand
        {
            get { return this.onListenEnterCommand; }
            set { this.onListenEnterCommand = value; }
        }

        private DelegateCommand onTouchAddCardCommand;

        public DelegateCommand OnTouchAddCardCommand
        {
            get { return this.onTouchAddCardCommand; }
            set { this.onTouchAddCardCommand = value; }
        }

        /// <summary>
        /// 卡片讀取狀態 1: 鑰匙模式  2:觸控模式
        /// </summary>
        private int codeMode;
        public int CodeMode
        {
            get { return this.codeMode; }
            set { this.codeMode = value; }
        }

        /// <summary>
        /// 開房視圖 V2
        /// </summary>
        /// <param name="view">主視圖</param>
        /// <param name="code">卡片閱讀方式: 1 鑰匙模式 2 觸控模式</param>
        public OpenRoom2ViewModel(OpenRoom2View view, int code)
        {
            // Services are created directly. Both commands can always execute.
            this.view = view;
            this.bba01Service = new BBA01Service();
            this.baa01Service = new BAA01Service();
            this.onListenEnterCommand = new DelegateCommand(OnListenEnterFunc, ch => { return true; });
            this.onTouchAddCardCommand = new DelegateCommand(OnTouchAddCardFunc, ch => { return true; });
            this.codeMode = code;
            // The collection must exist before InitFuncButtons, which adds to it.
            this.SourceFuncButton = new ObservableCollection<FuncButtonViewModel>();
            InitFuncButtons();
        }
        /// <summary>
        ///  獲取資料
        /// </summary>
        public void InitUIData(string roomId)
        {
            // Searches by id alone. If the result code is not QUERY_SUCESSFULLY, roomModel keeps
            // its previous value. No label change is raised here.
            var searchModel = new RoomDetailModel();
            searchModel.id = roomId;
            ResultModel<RoomDetailModel> resultModel = this.bba01Service.QueryRoomDetail(searchModel); // 查詢選中房型資料
            if (AFResult.QUERY_SUCESSFULLY == resultModel.resCode)
            {
                this.roomModel = resultModel.resObject;
            }
        }

        /// <summary>
        /// 初始化左側功能按鈕列表
        /// </summary>
        public void InitFuncButtons() 
        {
            // Each button receives this view model and its own view instance, so all three views
            // are built when the constructor runs.
            var massButton = new FuncButtonViewModel(this) { FuncCode = "Mass", FuncName = "钟点房", FuncView = new MassRoomView(this) };
            var restButton = new FuncButtonViewModel(this) { FuncCode = "Rest", FuncName = "全天房", FuncView = new RestRoomView(this) };
            var roomStateButton = new FuncButtonViewModel(this) { FuncCode = "Occupy", FuncName = "占用/清洁", FuncView = new OccupyRoomView(this) };
            // 組合左側按鈕
            this.SourceFuncButton.Add(massButton);
            this.SourceFuncButton.Add(restButton);
            this.SourceFuncButton.Add(roomStateButton);
        }

        /// <summary>
        /// 鑰匙模式讀卡
        /// </summary>
        /// <param name="obj"></param>
        public async void OnListenEnterFunc(object obj)
        {
            // If the parameter is not a dictionary or has no "cardno" entry, the cast or lookup
            // throws and the method returns without any message.
            var dict = obj as Dictionary<string, object>;
            string eCardNo = "";
            try
            {
                eCardNo = (string)dict["cardno"];
            }
            catch (Exception e)
            {
                return;
            }
            // Card classification runs on a thread-pool thread. The code after the await resumes
            // on the captured context, so the dialog and window calls below run as they would from
            // the caller.
            int resultCardType = await Task.Run(() =>
            {
                //讀卡
                return BN_Base.Common.GlobalPMSFunc.GetKeyCardType(eCardNo);
            });
            // Type 8 is rejected at once.
            if (resultCardType == 8)
            {
                ShowErrMsg("非Hotel卡");
                return;
            }
            // NO KEY  1
            // HOTEL KEY  2
            // OAC KEY 3
            if(resultCardType == 1)
            {
                //空的時候需提示
                MessageDialog messageDialog = new MessageDialog("非Hotel卡");
                var dialog = new ConfirmDialog(messageDialog);
                BN_Base.Common.GlobalPMSFunc.StartDialog(dialog);
                return;
            }
            else
            {
                // Clearing the room first means that if no branch below finds a match, both
                // roomModel checks at the end fail and the window is left alone.
                this.roomModel = null;
                if (resultCardType == 2)  // HotelKey
                {
                    string cardRoom = "";
                    DateTime cardInDate = DateTime.Now;
                    //日期格式能否轉換
                    var isTranside =
                       DateTime.TryParseExact((string)dict["ArriveDate"], "yyMMddHHmm", new CultureInfo("zh-tw", true), DateTimeStyles.None, out cardInDate) == false;
                    if (isTranside)
                    {
                        //入住日期錯誤
                        var result = MessageDialog.displayOkCancelMessage("", cardRoom + "房卡資料的日期\r\n有誤，請重刷！", "", "", 50, 220, 400, 450);
                        MessageBoxDialog messageBoxDialog = new MessageBoxDialog();
                        messageBoxDialog.ShowAsync();
                        return;
                    }
                    // Matches on check-in day, guest number and room number. A null resObject
                    // means no record was found.
                    var checkModel = new CheckOpenCardModel(); ;
                    checkModel.CHKINDT = cardInDate.Day;
                    checkModel.CGSTNO = (string)dict["GuestNo"];
                    checkModel.CROOM = (string)dict["RoomNo"];
                    var resultCheck = this.bba01Service.CheckOpenCard(checkModel);
                    if (resultCheck.resObject == null) // 沒有查詢到資料
                    {
                        var result = MessageDialog.displayOkCancelMessage("", "房卡資料有誤，請重刷！", "", "", 50, 220, 400, 450);
                        MessageBoxDialog messageBoxDialog = new MessageBoxDialog();
                        messageBoxDialog.ShowAsync();
                        return;
                    }
                    else
                    {
                        // The labels are raised here and raised again in the shared block below.
                        this.roomModel = resultCheck.resObject;
                        RaisePropertyChanged("RoomNo");
                        RaisePropertyChanged("RoomFloor");
                        RaisePropertyChanged("RoomType");
                    }
                }
                else if (resultCardType == 3)  // OAC
                {
                    string cardRoom = "";
                    DateTime cardInDate = DateTime.Now;
                    try
                    {
                        // Parsed inside a try, so a missing or non-string ArriveDate returns
                        // silently instead of escaping the async void method.
                        var isTranside =
                          DateTime.TryParseExact((string)dict["ArriveDate"], "yyMMddHHmm", new CultureInfo("zh-tw", true), DateTimeStyles.None, out cardInDate) == false;
                        if (isTranside)
                        {
                            //入住日期錯誤
                            var result = MessageDialog.displayOkCancelMessage("", cardRoom + "房卡資料的日期\r\n有誤，請重刷！", "", "", 50, 220, 400, 450);
                            MessageBoxDialog messageBoxDialog = new MessageBoxDialog();
                            messageBoxDialog.ShowAsync();
                            //弹出后置空房卡卡号
                            dict["cardno"] = "";
                            return;
                        }
                    } 
                    catch (Exception ex)
                    {
                        return;
                    }
                    var checkModel = new CheckOACCardModel();
                    // Unlike the hotel branch, the day goes out as a two-digit string, so day 7
                    // becomes "07".
                    checkModel.CHKINDT = cardInDate.ToString("dd");
                    // OAC cards use the "useGuestNo" and "GuestKind" entries instead of "GuestNo"
                    // and "RoomNo".
                    checkModel.CGSTNO = (string)dict["useGuestNo"];
                    checkModel.CKEYGS = (string)dict["GuestKind"];
                    var resultCheck = this.bba01Service.CheckOACCard(checkModel);
                    if (resultCheck.resObject == null) // 沒有查詢到資料
                    {
                        // roomModel stays null on a miss, so the window steps below are skipped.
                        ShowErrMsg("房卡資料有誤，请重刷！");
                    }
                    else
                    {
                        this.roomModel = resultCheck.resObject;
                    }
                }
                else
                {
                    // Any other type, such as 4, shows this message and leaves roomModel null.
                    ShowErrMsg("未知的卡片類型！");
                }

                if (this.roomModel != null) 
                {
                    RaisePropertyChanged("RoomNo");
                    RaisePropertyChanged("RoomFloor");
                    RaisePropertyChanged("RoomType");
                    // The window is found by walking up from the view. Its steps run in order:
                    // reset button state, open the door, write the card, then reload it.
                    var window = Window.GetWindow(this.view) as OpenRoom2View;
                    // 清除狀態
                    window.SetButtonStatus();
                    // 開門
                    window.OpenRoom();
                    // 寫卡
                    window.WriteCard((string)dict["CardNo"]);
                    window.ReloadCard();
                }
                // Re-queries the full room detail by id, replacing the check result, then replays
                // the selected button's click so its view is rebuilt with the new data. With no
                // button selected, the detail is not reloaded.
                if(this.selectFuncButton != null && this.roomModel != null)
                {
                    InitUIData(this.roomModel.id);
                    // 重新加載界面
                    this.selectFuncButton.OnClick();
                }
            }
        }

        /// <summary>
        /// 清潔車房間清資料
        /// </summary>
        public void OnCleanRoom()
        {
            // The window is resolved before the room is cleared. The labels then fall back to
            // their placeholders, and the card is ejected.
            var window = Window.GetWindow(this.view) as OpenRoom2View;
            this.roomModel = null;

            RaisePropertyChanged("RoomNo");
            RaisePropertyChanged("RoomFloor");
            RaisePropertyChanged("RoomType");

            window.EjectCard();
        }
        /// <summary>
        /// 觸控模式讀卡
        /// </summary>
        private async void OnTouchAddCardFunc(object e)
        {
            var window = Window.GetWindow(this.view) as OpenRoom2View;

            // The command parameter carries the card type as a boxed int, which is unboxed on a
            // worker thread.
            var resultCardType = await Task<int>.Run(() => {
                return (int)e;
            });
            
            // Type 8 stops here after a message.
            if(resultCardType == 8) 
            {
                var result = MessageDialog.displayOkCancelMessage("", "此卡片不是飯店卡片\r請重新檢視", "", "", 50, 220, 400, 450);
                return;
            }
            
            // RoomNo stays null unless a room is loaded below.
            var m = new Dictionary<string, object>();
            m.Add("RoomNo", null);
            // Type 1 is an empty card and ends the method silently.
            if (resultCardType == 1)  // 空卡
            {
                // 1) 不執行動作
                return;
            }
            else if (resultCardType == 2)  // hotel key
            {
                // Types 2, 3 and 9 each show a message and then go on to the lock step. Other
                // values skip the messages and still reach it.
                var result = MessageDialog.displayOkCancelMessage("", "HotelKey卡 CLICK", "", "", 50, 220, 400, 450);
            }
            else if (resultCardType == 3)  // OAC
            {
                var result = MessageDialog.displayOkCancelMessage("", "OAC卡 CLICK", "", "", 50, 220, 400, 450);
            }
            else if (resultCardType == 9)  // 清潔車卡
            {
                var result = MessageDialog.displayOkCancelMessage("", "清潔車卡 CLICK", "", "", 50, 220, 400, 450);
            }

            // The room comes from the view model bound to the window's main element, not
            // necessarily this instance. Its detail is re-queried before the room number is taken.
            var windowViewModel = window.main.DataContext as OpenRoom2ViewModel;
            if(windowViewModel.roomModel != null) 
            {
                windowViewModel.InitUIData(windowViewModel.roomModel.id);
                m["RoomNo"] = windowViewModel.roomModel.roomNo;
            }
            //開門
            ResultModel<int> resultOpenLock = window.GetOpenFloorLockResult((string)m["RoomNo"]);
            if (!(resultOpenLock != null && resultOpenLock.resObject == 0 && resultOpenLock.resCode == AFResult.API_SUCCESS_CODE))
            {
                var result = MessageDialog.displayOkCancelMessage("", resultOpenLock.resMessage, "", "", 50, 220, 400, 450);
            }
        }

        /// <summary>
        /// 錯誤提示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Shows the message with the same fixed layout arguments used by every dialog here,
            // then starts a MessageBoxDialog without awaiting it, so the caller goes on at once.
            var result = MessageDialog.displayOkCancelMessage("", msg, "", "", 50, 220, 400, 450);
            MessageBoxDialog messageBoxDialog = new MessageBoxDialog();
            messageBoxDialog.ShowAsync();
            return;
        }
    }
}
