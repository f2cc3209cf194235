namespace BN_Base.Model
{ 
    /// <summary>
    /// Every int setting here defaults to 0 and every string to empty, so a newly built model never
    /// holds null, yet 0 matches none of the 1/2 or 1 to 5 codes listed on the fields.
    /// </summary>
    public class SysConfigModel
    {   //②档  酒店结账方式：1：退房结账 2：提前结账
        /// <summary>
        /// Unset, this selects neither checkout mode; isChargeBack below numbers the same two modes
        /// the other way round.
        /// </summary>
        public int isBreakBill { get; set; } = 0;
        //②档  自动结账方式：1：提前结账 2：退房结账
        public int isChargeBack { get; set; } = 0;
        public int isPrintBill { get; set; } = 0;
        //②档  进位单位：1:元 2:角 3:分
        public int carryMod { get; set; } = 0;
        //②档  进位数位类型：1:返回原值 2:元位 3:角位 4:分位 5:十分位
        public int carryDigit { get; set; } = 0;
        //②档  是否库存量可零及负数：1否 2是
        public int isNegativeStock { get; set; } = 0;
        //②档  服务注销时间：内容
        public string startTime { get; set; } = ""; 
        //②档  员工注销时是否自动交接班：1否 2是
        public int isShareAcc { get; set; } = 0;
        //②档  是否开启预订注销：1否 2是
        public int isCancel { get; set; } = 0;
        //②档  预订注销时间类型：1:取消时间 2:入住时间
        public int cancelTime { get; set; } = 0;
        //②档  是否开启自动注销：1否 2是
        public int isChange { get; set; } = 0;
        public int changeTime { get; set; } = 0;
        public int defaultTime { get; set; } = 0;
        public int isClean { get; set; } = 0;
        //②档  是否启动通讯软件：1否 2是
        public int isCommUsed { get; set; } = 0;
        //②档  是否启用餐饮分配菜品功能：1否 2是
        public int isAssign { get; set; } = 0;
        //②档  服务端是否启用预结账时验证登录用户名与密码：1否 2是
        public int isPreSale { get; set; } = 0;
        //②档  服务端手机端是否启用权限管理：1否 2是
        public int useAuth { get; set; } = 0;
        //②档  企业编码
        public long compId { get; set; } = 0;
        //②档  服务网点编码
        public long storeId { get; set; } = 0;
        public int handPayLeave { get; set; } = 0;
        public int usedRoomMod { get; set; } = 0;
        /// <summary>
        /// Unlike the other is-prefixed settings, this one is a string, so its unset value is empty
        /// rather than 0.
        /// </summary>
        public string isNewFeePlanUse { get; set; } = "";
        public int isCustRoom { get; set; } = 0;
        //②档  餐饮默认延退时间：
        public string backRoomTime { get; set; } = "";
        public string freeTime { get; set; } = "";
        //②档  挂账离场时长
        public int paidLeaveHand { get; set; } = 0;
        //②档  身份证IDC使用方式：1：读取身份证  2：手动输入身份证
        public int isNeedCard { get; set; } = 0;
        //②档  ID材质：1  PVC卡 2  纸质证件
        public int isMakeCard { get; set; } = 0;
        public int gateLockInter { get; set; } = 0;
        public string hotelIdentify { get; set; } = "";
        public int reverseLock { get; set; } = 0;
        public int rfLockType { get; set; } = 0;
        //②档  数据库服务IP：
        public string db_ip { get; set; } = "";
        //②档  公共帐户名ID
        public string pub_acc { get; set; } = "";
        //②档  底层梯控类型
        public string ele_shaft { get; set; } = "";
    }
}
