/*
 * Carries one terminal's settings: company, store and terminal identity, a key, a store name,
 * print counts and a long run of int switches for printing, cancelling and display. Each property
 * is a bare get/set over a private field. The class checks no ranges and keeps no two values
 * consistent, so callers decide what each number means. Yes/no settings are held as int rather
 * than bool, which lets any integer be stored, and a fresh instance reads 0 for each of them until
 * something assigns it.
 */
namespace BN_Base.Model
{
	public class TerminalInfoModel
	{
		private string compId_impl;//       string                      企业ID
		private string storeId_impl;//       string                      门店ID
		private string id_impl;//       string                      终端ID
		private string name_impl;//       string                      终端名称
		private string secretKey_impl;//       string                      终端密钥
		private string storeName_impl;//       string                      门店名称
		/// <summary>
		/// Starts at 0 on a new instance, and nothing here enforces a minimum number of copies.
		/// </summary>
		private int orderPrintNum_impl;//       int                           订单默认打印份数
		/// <summary>
		/// Held as int although it is described as a yes/no choice, so values other than 0 and 1
		/// can be stored. What such values mean is up to whoever reads the field.
		/// </summary>
		private int numPrint_impl;//       int                           是否需要打印小票
		private int payLocalPrint_impl;//       int                           二维码是否本地生成
		/// <summary>
		/// Kept as an unparsed string, so its date format is not checked here, and any comparison
		/// against a real date has to parse it first.
		/// </summary>
		private string expireDay_impl;//       string                      使用期限到期时间
		private int isHardPrint_impl;//       int                           是否绑定硬件打印设备
		/// <summary>
		/// Any int is accepted, including 0, which is what a new instance holds and which matches
		/// none of the listed device types.
		/// </summary>
		private int hardType_impl;//       int                           硬件打印机设备类型 1.云打印机 2.银豹 3.微信硬件 4.商米 5.other
		private int isEndServerPrint_impl;//       int                           是否启用末端服务器提单打印
		/// <summary>
		/// Stored as one comma-joined string exactly as given. Splitting it into single area IDs,
		/// and handling an empty or null value, is not done in this class.
		/// </summary>
		private string areaIds_impl;//       string                      有权限在多区/post_station模块下使用的工作区ids 如 "a010201,a0101"
		/// <summary>
		/// A counter with no upper bound and no reset in this class; it changes only when the
		/// setter is called.
		/// </summary>
		private int pushNum_impl;//       int                           已发起的推单打印(post_station)的数量
		private int isPush_impl;//       int                           单个门店内是否同时只有一个推单打印(post_station)
		/// <summary>
		/// Only 1 is documented as allowing cancellation, and a new instance holds 0.
		/// </summary>
		private int closeFlg_impl;//       int                           终端是否可取消订单 1可取消
		private int isMustReadForCancelCard_impl;//       int                           结算时退卡时是否必须实体读卡
		private int isHiddingZeroPrice_impl;//       int                           打印订单时是否隐藏归零项目
		private int isNoprintZeroPrice_impl;//       int                           归零项目是否不打印
		private int isChargebackPrint_impl;//       int                           退单是否打印
		private int isAutoOut_impl;//       int                           退单后是否自动出票
		private int isShowHardConsume_impl;//       int                           虚拟卡消费时是否显示内部卡号
		private int stopMsg_impl;//       int                           提单打印控制器是否显示统计信息
		private int isShowAmount_impl;//       int                           是否在小票上显示项目总金额
		private int isAdmissonTicket_impl;//       int                           是否为门票核销端
		private int isMultiCall_impl;//       int                           是否多区提单
		private int isBox_impl;//       int                           是否匣子模式
		/// <summary>
		/// Independent of orderPrintNum: both start at 0 and each is set on its own.
		/// </summary>
		private int ticketPrintNum_impl;//       int                           门票默认打印份数
		private int isShowTarget_impl;//       int                           是否显示指标条
		/// <summary>
		/// Kept as the raw underscore-joined alias; this class never splits it into its parts.
		/// </summary>
		private string hardCardTypes_impl;//       string                      硬件卡支付方式别名(与API协商定的值，如下划线链接"HD_0_105001_alipay")
		/// <summary>
		/// Every property from here on reads and writes only its matching field, so setting one
		/// value never changes another.
		/// </summary>
		public string compId
		{
			get => compId_impl;
			set => compId_impl = value;
		}
		public string storeId
		{
			get => storeId_impl;
			set => storeId_impl = value;
		}
		public string id
		{
			get => id_impl;
			set => id_impl = value;
		}
		public string name
		{
			get => name_impl;
			set => name_impl = value;
		}
		public string secretKey
		{
			get => secretKey_impl;
			set => secretKey_impl = value;
		}
		public string storeName
		{
			get => storeName_impl;
			set => storeName_impl = value;
		}
		public int orderPrintNum
		{
			get => orderPrintNum_impl;
			set => orderPrintNum_impl = value;
		}
		public int numPrint
		{
			get => numPrint_impl;
			set => numPrint_impl = value;
		}
		public int payLocalPrint
		{
			get => payLocalPrint_impl;
			set => payLocalPrint_impl = value;
		}
		public string expireDay
		{
			get => expireDay_impl;
			set => expireDay_impl = value;
		}
		public int isHardPrint
		{
			get => isHardPrint_impl;
			set => isHardPrint_impl = value;
		}
		public int hardType
		{
			get => hardType_impl;
			set => hardType_impl = value;
		}
		public int isEndServerPrint
		{
			get => isEndServerPrint_impl;
			set => isEndServerPrint_impl = value;
		}
		public string areaIds
		{
			get => areaIds_impl;
			set => areaIds_impl = value;
		}
		public int pushNum
		{
			get => pushNum_impl;
			set => pushNum_impl = value;
		}
		public int isPush
		{
			get => isPush_impl;
			set => isPush_impl = value;
		}
		public int closeFlg
		{
			get => closeFlg_impl;
			set => closeFlg_impl = value;
		}
		public int isMustReadForCancelCard
		{
			get => isMustReadForCancelCard_impl;
			set => isMustReadForCancelCard_impl = value;
		}
		public int isHiddingZeroPrice
		{
			get => isHiddingZeroPrice_impl;
			set => isHiddingZeroPrice_impl = value;
		}
		public int isNoprintZeroPrice
		{
			get => isNoprintZeroPrice_impl;
			set => isNoprintZeroPrice_impl = value;
		}
		public int isChargebackPrint
		{
			get => isChargebackPrint_impl;
			set => isChargebackPrint_impl = value;
		}
		public int isAutoOut
		{
			get => isAutoOut_impl;
			set => isAutoOut_impl = value;
		}
		public int isShowHardConsume
		{
			get => isShowHardConsume_impl;
			set => isShowHardConsume_impl = value;
		}
		public int stopMsg
		{
			get => stopMsg_impl;
			set => stopMsg_impl = value;
		}
		public int isShowAmount
		{
			get => isShowAmount_impl;
			set => isShowAmount_impl = value;
		}
		public int isAdmissonTicket
		{
			get => isAdmissonTicket_impl;
			set => isAdmissonTicket_impl = value;
		}
		public int isMultiCall
		{
			get => isMultiCall_impl;
			set => isMultiCall_impl = value;
		}
		public int isBox
		{
			get => isBox_impl;
			set => isBox_impl = value;
		}
		public int ticketPrintNum
		{
			get => ticketPrintNum_impl;
			set => ticketPrintNum_impl = value;
		}
		public int isShowTarget
		{
			get => isShowTarget_impl;
			set => isShowTarget_impl = value;
		}
		public string hardCardTypes
		{
			get => hardCardTypes_impl;
			set => hardCardTypes_impl = value;
		}
	}
}
