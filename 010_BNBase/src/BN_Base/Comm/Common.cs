/*
 * Holds process-wide state as static members of an abstract class, so it cannot be created
 * directly and is used only through the type name. Other code reads and writes these members
 * directly: server and messaging endpoints, credentials and session values, loaded configuration
 * models, device, printer and screen options, color strings, snackbar handles and run flags. The
 * static constructor gives many members a starting value: empty strings, new collections and
 * models, and a few numeric and boolean defaults. Members it leaves out keep the CLR defaults
 * (null, false or 0), so values are only meaningful after the code that assigns them has run.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Security.Cryptography;
using MaterialDesignThemes.Wpf;
using BN_Base.Dto;
using BN_Base.Model;
using BN_Utils.Utils;
using BN_Utils.Utils.Printer;
using BN_Base.Views;

namespace BN_Base.Comm
{
	public abstract class Common
	{
		public static string tCode
		{
			get;
			set;
		}

		/// <summary>
		/// Because the class declares a static constructor, it runs exactly once, just before the
		/// first access to any static field or property. Reading a const never triggers it, because
		/// const values are inlined at compile time.
		/// </summary>
		static Common()
		{
			CPUID = "";
			baseUrl = "";
			mqttUrl = "";
			// Starting port value, used as long as nothing assigns a different one.
			mqttPort = 61613;
			mqttUserName = "";
			mqttPassword = "";
			mqttSleepTime = 10;
			authCode = "";
			secretKey = "";
			bnuploadUrl = "";
			storeId = "";
			compId = "";
			deviceId = "";
			token = "";
			secret = "";
			tCode = "";
			// Zero until a token time is stored.
			tokenTimeStamp = 0L;
			// These collections and models are created empty rather than left null, so callers can
			// enumerate or read members before real data is loaded.
			modAuths = new List<ModAuthModel>();
			userInfo = new UserInfoModel();
			sysConfig = new SysConfigModel();
			planConfig = new PlanConfigModel();
			workAreaList = new List<WorkAreaModel>();
			terminalInfo = new TerminalInfoModel();
			cardConfig = new CardConfigModel();
			otherConfig = new OtherConfigModel();
			PicCacheDic = new Dictionary<string, string>();
			HandListDic = new Dictionary<string, object>();
			handColor0 = "";
			handColor1 = "";
			handColor2 = "";
			handColor3 = "";
			handColor4 = "";
			handColor5 = "";
			handColor6 = "";
			handColor7 = "";
			roomColor1 = "";
			roomColor7 = "";
			roomColor8 = "";
			roomColor5 = "";
			roomColor4 = "";
			roomColor3 = "";
			roomColor31 = "";
			roomColor6 = "";
			roomColor61 = "";
			workStatusColor0 = "";
			workStatusColor1 = "";
			workStatusColor2 = "";
			workStatusColor3 = "";
			workStatusColor4 = "";
			workStatusColor5 = "";
			workStatusColor6 = "";
			workStatusColor7 = "";
			workStatusColor8 = "";
			workStatusColor9 = "";
			workStatusColor10 = "";
			snackBarSuccess = "";
			snackBarError = "";
			HashAuthRole = new Dictionary<string, bool>();
			STAFF_DEVICE_COM = "";
			// Both start false, unlike the three run flags below, which start true and stay true
			// until some code clears them.
			IS_TOUCH_MODE = false;
			IS_EXIT = false;
			IsJsVoiceRunning = true;
			IsMqttUpdateRunning = true;
			IsThreadRunning = true;
			ROOM_TEMPLATE_OPTION = new RoomTemplateModel();
			IDCARD_DEVICE_COM = "";
			MEMBER_PREFIX = "";
			OTHER_SCREEN = 0;
			// Numeric defaults hold until overwritten: font size 36, line height 60, one copy for
			// KfInPrintNum.
			STAFF_SCREEN_FONTSIZE = 36;
			OPEN_ROOM_TYPE = 0;
			PRINT_LINE_HEIGHT = 60;
			KfInPrintNum = 1;
			IS_BILL_PRINT_SHOE = true;
			JS_UP_DOWN_TYPE = "";
			IS_CONSUME_SINGLE_PRINT = false;
			// ConcurrentDictionary lets several threads add, update and read entries without a
			// separate lock.
			SerialPortDataMap = new ConcurrentDictionary<string, string>();
			AuthMap = new Dictionary<string, List<Dictionary<string, string>>>();
		}

		public static string CPUID;

		public static string baseUrl;

		public static string mqttUrl;

		public static int mqttPort;

		public static string mqttUserName;

		public static string mqttPassword;

		public static int mqttSleepTime;

		public static string authCode;

		public static string secretKey;

		public static string bnuploadUrl;

		public static string storeId;

		public static string compId;

		public static string deviceId;

		public static string token;

		public static string secret;

		/// <summary>
		/// These topic strings are const, so referencing code compiles in the literal. Changing one
		/// means rebuilding every assembly that uses it, not just this one.
		/// </summary>
		public const string mqttHandCardStatus = "HARDCARDSSTATUS";

		public const string mqttRoomStatus = "ROOMSTATUS";

		public const string mqttRoomCall = "ROOMCALLSERVER";

		public const string mqttStaffStatus = "STAFFSTATUS";

		public const string mqttStaffAssignWorn = "STAFFASSIGNWORN";

		public const string mqttStaffStatusUpdate = "STAFFSTATUSUPDATE";

		public const string mqttCanAddSvr = "CANADDSVRSTATUS";

		public const string mqttSelFirst = "SELFRISTSTATUS";

		public const string mqttCpOrder = "SERVECHG";

		public const string mqttCpCall = "CALLCHG";

		public const string mqttCpOrderData = "SERVECHGDATA";

		public const string mqttCpCallData = "CALLCHGDATA";

		public const string mqttKfWorn = "WORNSERVERSTATUS";

		public const string mqttKfLeave = "LEAVEWORNSTATUS";

		public const string mqttUpdate = "VISIONUPDATE";

		public static List<ModAuthModel> modAuths;

		public static UserInfoModel userInfo;

		public static SysConfigModel sysConfig;

		public static PlanConfigModel planConfig;

		public static List<WorkAreaModel> workAreaList;

		public static TerminalInfoModel terminalInfo;

		public static CardConfigModel cardConfig;

		public static OtherConfigModel otherConfig;

		/// <summary>
		/// Auto-properties and public fields behave the same for callers here, except that
		/// properties cannot be passed by ref.
		/// </summary>
		public static long tokenTimeStamp
		{
			get; set;
		}

		public static Dictionary<string, string> PicCacheDic
		{
			get; set;
		}

		public static Dictionary<string, object> HandListDic
		{
			get; set;
		}

		/// <summary>
		/// Not set in the static constructor, so it is null until assigned.
		/// </summary>
		public static string postNonce
		{
			get; set;
		}

		public static Dictionary<string, bool> HashAuthRole
		{
			get; set;
		}

		public static bool IsNewRoomModel
		{
			get;set;
		}

		/// <summary>
		/// Starts null, so anything that prints needs this assigned first.
		/// </summary>
		public static IPrintService printService
		{
			get;
			set;
		}

		public static string settleBillPrint
		{
			get;
			set;
		}

		public static string shoeNoPrint
		{
			get;
			set;
		}

		/// <summary>
		/// Starts null, like the other string properties here that the static constructor does not
		/// set.
		/// </summary>
		public static string PRINT_IP
		{
			get;
			set;
		}

		public static bool IS_TM_42
		{
			get;
			set;
		}

		public static bool IS_TM_48
		{
			get;
			set;
		}

		public static bool IS_58_PRINT
		{
			get;
			set;
		}

		public static int memberCardType
		{
			get;
			set;
		}

		public static string memberCardTypeCom
		{
			get;
			set;
		}

		public static string StaffCardTypeCom
		{
			get;
			set;
		}

		public static bool IS_RFID_8
		{
			get;
			set;
		}

		public static string handCardTypeCom
		{
			get;
			set;
		}

		/// <summary>
		/// 手牌读卡器 (驱动类名, 如 TG_Normal; 见 CardReaderFactory)
		/// </summary>
		public static string handCardType
		{
			get;
			set;
		}

		public static string START_FUNCVAL
		{
			get;
			set;
		}

		public static string AUTO_USERNAME
		{
			get;
			set;
		}

		public static string AUTO_PASSWORD
		{
			get;
			set;
		}

		public static int JS_DEVICE
		{
			get;
			set;
		}

		public static int STAFF_DEVICE
		{
			get;
			set;
		}

		public static string STAFF_DEVICE_COM
		{
			get;
			set;
		}

		public static bool IS_TOUCH_MODE
		{
			get;
			set;
		}

		public static int IDCARD_TYPE
		{
			get;
			set;
		}

		/// <summary>
		/// The play counts are uint and start at 0, so they can never go negative.
		/// </summary>
		public static uint STAFF_PLAY_COUNT
		{
			get;
			set;
		}

		public static string STAFF_PLAY_TEXT
		{
			get;
			set;
		}

		public static uint ORDER_PLAY_COUNT
		{
			get;
			set;
		}

		public static string ORDER_PLAY_TEXT
		{
			get;
			set;
		}

		public static uint CALL_PLAY_COUNT
		{
			get;
			set;
		}

		public static string CALL_PLAY_TEXT
		{
			get;
			set;
		}

		public static bool REFUND_CALL_NO_PLAY
		{
			get;
			set;
		}

		/// <summary>
		/// Starts null until a window instance is stored here.
		/// </summary>
		public static System.Windows.Window SyncDlg
		{
			get;
			set;
		}

		public static bool IS_EXIT
		{
			get;
			set;
		}

		public static bool IsJsVoiceRunning
		{
			get;
			set;
		}

		public static bool IsMqttUpdateRunning
		{
			get;
			set;
		}

		public static bool IsThreadRunning
		{
			get;
			set;
		}

		public static string ROOM_TEMPLATE_MODE
		{
			get;
			set;
		}

		public static bool IS_HIDDING_PC_ORDER
		{
			get;
			set;
		}

		public static bool IS_HIDDING_PC_CALL
		{
			get;
			set;
		}

		public static bool IS_HIDDING_PC_ROOM
		{
			get;
			set;
		}

		public static bool IS_HIDDING_PC_FINISH
		{
			get;
			set;
		}

		public static bool IS_ORDER_PC_LIGHT
		{
			get;
			set;
		}

		public static bool IS_ORDER_PC_PLAY
		{
			get;
			set;
		}

		public static bool IS_CALL_PC_LIGHT
		{
			get;
			set;
		}

		public static bool IS_CALL_PC_PLAY
		{
			get;
			set;
		}

		public static int PARKING_TICKET_PRINT_NUM
		{
			get;
			set;
		}

		public static string IDCARD_DEVICE_COM
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike the other lists, this one starts null rather than empty, so enumerating it before
		/// assignment throws.
		/// </summary>
		public static List<ParkingTicketPrint> PARKING_TEMPLATE
		{
			get;
			set;
		}

		public static string MEMBER_PREFIX
		{
			get;
			set;
		}

		public static int OTHER_SCREEN
		{
			get;
			set;
		}

		public static int STAFF_SCREEN_FONTSIZE
		{
			get;
			set;
		}

		public static int OPEN_ROOM_TYPE
		{
			get;
			set;
		}

		public static bool IS_ROOM_CONSU
		{
			get;
			set;
		}

		public static bool IS_ONLY_READ_BILL
		{
			get;
			set;
		}

		public static bool IS_ONLY_READ_OPEN
		{
			get;
			set;
		}

		public static int PRINT_LINE_HEIGHT
		{
			get;
			set;
		}

		/// <summary>
		/// Typed as object, so readers must cast it to the concrete view type before using it.
		/// </summary>
		public static object MainView
		{
			get;
			set;
		}

		public static string CurrentVersion
		{
			get;
			set;
		}

		/// <summary>
		/// Both port handles start null. Nothing in this class opens or closes them; whoever
		/// assigns one owns its lifetime.
		/// </summary>
		public static SerialPort HandSerialPort
		{
			get;
			set;
		}

		public static SerialPort MemberSerialPort
		{
			get;
			set;
		}

		public static int SerialDataType
		{
			get;
			set;
		}

		public static string TicketPrint
		{
			get;
			set;
		}

		public static string TicketPrintTemp
		{
			get;
			set;
		}

		/// <summary>
		/// Starts at 1 from the static constructor, unlike PARKING_TICKET_PRINT_NUM, which starts
		/// at 0.
		/// </summary>
		public static int KfInPrintNum
		{
			get;
			set;
		}

		/// <summary>
		/// Both sizes start at 0.0 until assigned.
		/// </summary>
		public static double TConsume_Goods_Width
		{
			get;
			set;
		}

		public static double TConsume_Goods_Height
		{
			get;
			set;
		}

		public static bool IS_PRINT_OPEN_ROOM
		{
			get;
			set;
		}

		public static bool IS_CHG_ROOM_OLD_ROOM
		{
			get;
			set;
		}

		public static bool IS_BILL_PRINT_SHOE
		{
			get;
			set;
		}

		public static string JS_UP_DOWN_TYPE
		{
			get;
			set;
		}

		public static bool IS_CONSUME_SINGLE_PRINT
		{
			get;
			set;
		}

		/// <summary>
		/// Starts false, like every bool property the static constructor does not mention.
		/// </summary>
		public static bool IS_ADD_MORE_NUM
		{
			get;
			set;
		}

		public static ConcurrentDictionary<string, string> SerialPortDataMap
		{
			get;
			set;
		}

		/// <summary>
		/// Created empty in the static constructor. Each key maps to a list of string-to-string
		/// dictionaries.
		/// </summary>
		public static Dictionary<string, List<Dictionary<string, string>>> AuthMap
		{
			get;
			set;
		}

		/// <summary>
		/// Every color string below starts as an empty string, not null, so string operations on
		/// them do not throw before configuration is loaded.
		/// </summary>
		public static string handColor0;

		public static string handColor1;

		public static string handColor2;

		public static string handColor3;

		public static string handColor4;

		public static string handColor5;

		public static string handColor6;

		public static string handColor7;

		public static string roomColor1;

		public static string roomColor7;

		public static string roomColor8;

		public static string roomColor5;

		public static string roomColor4;

		public static string roomColor3;

		public static string roomColor31;

		public static string roomColor6;

		public static string roomColor61;

		public static string workStatusColor0;

		public static string workStatusColor1;

		public static string workStatusColor2;

		public static string workStatusColor3;

		public static string workStatusColor4;

		public static string workStatusColor5;

		public static string workStatusColor6;

		public static string workStatusColor7;

		public static string workStatusColor8;

		public static string workStatusColor9;

		public static string workStatusColor10;

		/// <summary>
		/// None of the snackbar handles are set in the static constructor, so each is null until
		/// assigned. Showing a message through one before then throws a NullReferenceException.
		/// </summary>
		public static Snackbar mainViewSnackeBar;

		public static ISnackbarMessageQueue bba01SnackBar;

		public static Snackbar baa01SnackBar;

		public static Snackbar bda02SnackBar;

		public static ISnackbarMessageQueue bea01SnackBar;

		public static ISnackbarMessageQueue bca01SnackBar;

		public static ISnackbarMessageQueue sysConfigSnackBar;

		public static Snackbar foodCtrlSnackeBar;

		/// <summary>
		/// Unlike the snackbar handles above, these two strings start empty.
		/// </summary>
		public static string snackBarSuccess;

		public static string snackBarError;

		/// <summary>
		/// Created as a new model in the static constructor, whereas ROOM_TEMPLATE_MODE starts
		/// null.
		/// </summary>
		public static RoomTemplateModel ROOM_TEMPLATE_OPTION;
	}
}
