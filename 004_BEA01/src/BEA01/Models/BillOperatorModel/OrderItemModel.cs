using Newtonsoft.Json;

namespace BEA01.Models.BillOperatorModel
{
    public partial class OrderItemModel
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        private string _itemId;
        /// <summary>
        /// 商品名称
        /// </summary>
        private string _itemName;
        /// <summary>
        /// 点菜数量
        /// </summary>
        private double _quantity;
        /// <summary>
        /// 点菜价格
        /// </summary>
        private double _price;
        /// <summary>
        /// 员工编号
        /// </summary>
        private string _staffNo;
        /// <summary>
        /// 员工姓名
        /// </summary>
        private string _staffName;
        /// <summary>
        /// 工号
        /// </summary>
        private string _workNo;
        /// <summary>
        /// 工种名称
        /// </summary>
        private string _workName;
        /// <summary>
        /// 创建时间
        /// </summary>
        private string _createtime;
        /// <summary>
        /// 区域名称
        /// </summary>
        private string _areaName;
        /// <summary>
        /// 不记入统计　１是其它类型　
        /// </summary>
        private int _disType;
        /// <summary>
        /// 商品状态001已下单002已核单
        /// </summary>
        private int _status;
        /// <summary>
        /// 房间ID
        /// </summary>
        private string _roomId;
        /// <summary>
        /// 房间号
        /// </summary>
        private string _roomNo;
        /// <summary>
        /// 设备ID
        /// </summary>
        private string _deviceId;
        /// <summary>
        /// 卡号
        /// </summary>
        private string _cardNo;
        /// <summary>
        /// 卡号ID
        /// </summary>
        private string _cardId;
        /// <summary>
        /// 单号ID
        /// </summary>
        private string _orderId;
        /// <summary>
        /// 标记是否这个商品包含于套餐内，０0 不是　９９是
        /// </summary>
        private string _planType;
        /// <summary>
        /// 标记是否这个商品包含于套餐内，０为空　非０都表示套餐名称
        /// </summary>
        private string _planName;
        /// <summary>
        /// 套餐商品 是否不记入统计　１是其它类型　
        /// </summary>
        private int _inDiscType;
        /// <summary>
        /// 不记入统计类型:1按店补助2按钟延时3按时锤钟4原来无钟时间0调动不计入店铺考核5无消费时段不记入考核6越区录入不记入考核7工号不存在不记入考核8工号离职不记入考核9没有负责区域不计入考核10多时段不计入考核11没有点钟的工 0.6倍不计入考核 0是计入考核'
        /// </summary>
        private int _discType;
        /// <summary>
        /// 余额
        /// </summary>
        private double _balance;
        /// <summary>
        /// 不结算产生的金额
        /// </summary>
        private double _discAmount;
        /// <summary>
        /// 区域ID
        /// </summary>
        private string _areaId;
        /// <summary>
        /// 旧卡号
        /// </summary>
        private string _oldCardNo;
        /// <summary>
        /// 旧房间ID
        /// </summary>
        private string _oldRoomNo;
        /// <summary>
        /// 旧房间ＵＩＤ
        /// </summary>
        private string _oldRoomId;
        /// <summary>
        /// 旧开卡时间
        /// </summary>
        private string _openCardTime;
        /// <summary>
        /// 进房时间
        /// </summary>
        private string _entryTime;
        /// <summary>
        /// 消费时间
        /// </summary>
        private string _consTime;
        /// <summary>
        /// 消费类型名称
        /// </summary>
        private string _typename;
        /// <summary>
        /// 原单号
        /// </summary>
        private string _oldOrderId;
        /// <summary>
        /// 原卡号
        /// </summary>
        private string _oldCardId;
        /// <summary>
        /// 服务器上传类型等于传BCA01服务器名称
        /// </summary>
        private string _serverType;
        /// <summary>
        /// 是否打包
        /// </summary>
        private int _isPackTicket;
        /// <summary>
        /// 推销工号
        /// </summary>
        private string _pushNo;
        /// <summary>
        /// 服务员ID
        /// </summary>
        private string _staffId;
        /// <summary>
        /// 房间ID
        /// </summary>
        private string _roomUid;
        /// <summary>
        /// 商品配方ID
        /// </summary>
        private string _assessContId;
        /// <summary>
        /// 商品配方编码
        /// </summary>
        private string _staffItemAssessName;

        /// <summary>
        /// 
        /// 商品编码
        /// </summary>
        public string itemId
        {
            // Property names double as the JSON keys unless renamed, as Quantity is. Renaming a
            // property changes the field that is sent and read.
            get { return _itemId; }
            set { _itemId = value; }
        }

        /// <summary>
        /// 
        /// 商品名称
        /// </summary>
        public string itemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        /// <summary>
        /// 
        /// 点菜数量
        /// </summary>
        [JsonProperty("num")]
        public double Quantity
        {
            // Quantity is serialized as "num", not "Quantity". Changing this attribute changes
            // that JSON field.
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// 
        /// 点菜价格
        /// </summary>
        public double price
        {
            // Changing price or Quantity changes amount at once, since amount is computed on each
            // read.
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// 
        /// 员工编号
        /// </summary>
        public string staffNo
        {
            get { return _staffNo; }
            set { _staffNo = value; }
        }

        /// <summary>
        /// 
        /// 员工姓名
        /// </summary>
        public string staffName
        {
            // staffName feeds BillStaff, Jsy and Operator. workName feeds Worker, Operater and
            // Waiter.
            get { return _staffName; }
            set { _staffName = value; }
        }

        /// <summary>
        /// 
        /// 工号
        /// </summary>
        public string workNo
        {
            get { return _workNo; }
            set { _workNo = value; }
        }

        /// <summary>
        /// 
        /// 工种名称
        /// </summary>
        public string workName
        {
            get { return _workName; }
            set { _workName = value; }
        }

        /// <summary>
        /// 
        /// 创建时间
        /// </summary>
        public string createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        /// <summary>
        /// 
        /// 区域名称
        /// </summary>
        public string areaName
        {
            // BillStaff and Worker both take their area from this one field.
            get { return _areaName; }
            set { _areaName = value; }
        }

        /// <summary>
        /// 
        /// 不记入统计　１是其它类型　
        /// </summary>
        public int disType
        {
            get { return _disType; }
            set { _disType = value; }
        }

        /// <summary>
        /// 
        /// 商品状态001已下单002已核单
        /// </summary>
        public int status
        {
            // status is an int, so codes written as 001 and 002 arrive as 1 and 2.
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 
        /// 房间ID
        /// </summary>
        public string roomId
        {
            get { return _roomId; }
            set { _roomId = value; }
        }

        /// <summary>
        /// 
        /// 房间号
        /// </summary>
        public string roomNo
        {
            // The cancel-transfer screen shows roomNo as TableName.
            get { return _roomNo; }
            set { _roomNo = value; }
        }

        /// <summary>
        /// 
        /// 设备ID
        /// </summary>
        public string deviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        /// <summary>
        /// 
        /// 卡号
        /// </summary>
        public string cardNo
        {
            get { return _cardNo; }
            set { _cardNo = value; }
        }

        /// <summary>
        /// 
        /// 卡号ID
        /// </summary>
        public string cardId
        {
            get { return _cardId; }
            set { _cardId = value; }
        }

        /// <summary>
        /// 
        /// 单号ID
        /// </summary>
        public string orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// 
        /// 标记是否这个商品包含于套餐内，０0 不是　９９是
        /// </summary>
        public string planType
        {
            // planType is text, so "0", "00" and "99" only match exact strings.
            get { return _planType; }
            set { _planType = value; }
        }

        /// <summary>
        /// 
        /// 标记是否这个商品包含于套餐内，０为空　非０都表示套餐名称
        /// </summary>
        public string planName
        {
            get { return _planName; }
            set { _planName = value; }
        }

        /// <summary>
        /// 
        /// 套餐商品 是否不记入统计　１是其它类型　
        /// </summary>
        public int inDiscType
        {
            get { return _inDiscType; }
            set { _inDiscType = value; }
        }

        /// <summary>
        /// 
        /// 不记入统计类型:1按店补助2按钟延时3按时锤钟4原来无钟时间0调动不计入店铺考核5无消费时段不记入考核6越区录入不记入考核7工号不存在不记入考核8工号离职不记入考核9没有负责区域不计入考核10多时段不计入考核11没有点钟的工 0.6倍不计入考核 0是计入考核'
        /// </summary>
        public int discType
        {
            // 0 means counted. The listed codes 1 to 11 each mark a reason for leaving the item
            // out of the assessment.
            get { return _discType; }
            set { _discType = value; }
        }

        /// <summary>
        /// 
        /// 余额
        /// </summary>
        public double balance
        {
            get { return _balance; }
            set { _balance = value; }
        }

        /// <summary>
        /// 
        /// 不结算产生的金额
        /// </summary>
        public double discAmount
        {
            // RealAmount and GoodsTotalAmt subtract this from amount. A value above amount gives a
            // negative total.
            get { return _discAmount; }
            set { _discAmount = value; }
        }

        /// <summary>
        /// 
        /// 区域ID
        /// </summary>
        public string areaId
        {
            get { return _areaId; }
            set { _areaId = value; }
        }

        /// <summary>
        /// 
        /// 旧卡号
        /// </summary>
        public string oldCardNo
        {
            // Read as OldCardNo by the bill item screen.
            get { return _oldCardNo; }
            set { _oldCardNo = value; }
        }

        /// <summary>
        /// 
        /// 旧房间ID
        /// </summary>
        public string oldRoomNo
        {
            get { return _oldRoomNo; }
            set { _oldRoomNo = value; }
        }

        /// <summary>
        /// 
        /// 旧房间ＵＩＤ
        /// </summary>
        public string oldRoomId
        {
            get { return _oldRoomId; }
            set { _oldRoomId = value; }
        }

        /// <summary>
        /// 
        /// 旧开卡时间
        /// </summary>
        public string openCardTime
        {
            get { return _openCardTime; }
            set { _openCardTime = value; }
        }

        /// <summary>
        /// 
        /// 进房时间
        /// </summary>
        public string entryTime
        {
            get { return _entryTime; }
            set { _entryTime = value; }
        }

        /// <summary>
        /// 
        /// 消费时间
        /// </summary>
        public string consTime
        {
            get { return _consTime; }
            set { _consTime = value; }
        }

        /// <summary>
        /// 
        /// 消费类型名称
        /// </summary>
        public string typename
        {
            get { return _typename; }
            set { _typename = value; }
        }

        /// <summary>
        /// 
        /// 原单号
        /// </summary>
        public string oldOrderId
        {
            get { return _oldOrderId; }
            set { _oldOrderId = value; }
        }

        /// <summary>
        /// 
        /// 原卡号
        /// </summary>
        public string oldCardId
        {
            get { return _oldCardId; }
            set { _oldCardId = value; }
        }

        /// <summary>
        /// 
        /// 服务器上传类型等于传BCA01服务器名称
        /// </summary>
        public string serverType
        {
            // Shown as ServiceType, Fwlx and SaleType.
            get { return _serverType; }
            set { _serverType = value; }
        }

        /// <summary>
        /// 
        /// 是否打包
        /// </summary>
        public int is_pack_ticket
        {
            // The JSON name is is_pack_ticket, while the field is _isPackTicket. ECombon and Combo
            // both read it.
            get { return _isPackTicket; }
            set { _isPackTicket = value; }
        }

        /// <summary>
        /// 
        /// 推销工号
        /// </summary>
        public string pushNo
        {
            get { return _pushNo; }
            set { _pushNo = value; }
        }

        /// <summary>
        /// 
        /// 服务员ID
        /// </summary>
        public string staffId
        {
            get { return _staffId; }
            set { _staffId = value; }
        }

        /// <summary>
        /// 
        /// 房间ID
        /// </summary>
        public string roomUid
        {
            get { return _roomUid; }
            set { _roomUid = value; }
        }

        /// <summary>
        /// 
        /// 商品配方ID
        /// </summary>
        public string assessContId
        {
            get { return _assessContId; }
            set { _assessContId = value; }
        }

        /// <summary>
        /// 
        /// 商品配方编码
        /// </summary>
        public string staffItemAssessName
        {
            get { return _staffItemAssessName; }
            set { _staffItemAssessName = value; }
        }

        /// <summary>
        /// amount has no setter and no field behind it; it is always Quantity × price, so 2 × 15.5
        /// = 31. Json.NET writes it out but skips it on read, since it cannot be set.
        /// </summary>
        public double amount
        {
            // A negative Quantity or price gives a negative amount. Nothing here limits either
            // value.
            get { return Quantity * price; }
        }

        /// <summary>
        /// The parameterless constructor lets Json.NET create items. Numbers start at 0, strings at
        /// null, and the JsonIgnore'd IsHidden at "0".
        /// </summary>
        public OrderItemModel()
        {
        }
    }
}
