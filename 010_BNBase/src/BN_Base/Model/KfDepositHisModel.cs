namespace BN_Base.Model
{
    /// <summary>
    /// 账户金额变动历史记录
    /// </summary>
    public class KfDepositHisModel
    {
        /// <summary>
        /// 房间号
        /// </summary>
        public string roomNo { get; set; }
                
        /// <summary>
        /// 状态字段
        /// </summary>
        public string statusStr { get; set; }        

        /// <summary>
        /// 支付时间
        /// </summary>
        public string payTime { get; set; }
                
        /// <summary>
        /// 信用住账户ID
        /// </summary>
        public string depoNo { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        public string payTypeName { get; set; }         

        /// <summary>
        /// 操作员工
        /// </summary>
        public string staffName { get; set; }            

        /// <summary>
        /// 订单ID -- 一键续住产生余额为0的订单ID
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 原房间号
        /// </summary>
        public string oldRoomNo { get; set; }

        /// <summary>
        /// 押金金额
        /// </summary>
        public double depoAmount { get; set; }                        
    }
}
