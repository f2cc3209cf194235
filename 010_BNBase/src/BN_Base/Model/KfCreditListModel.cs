using BN_Utils;

namespace BN_Base.Model
{
    /// <summary>
    /// 信用住冻结清单及信用住抵扣订单清单
    /// </summary>
    public class KfCreditListModel
    {
        /// <summary>
        /// 房间号
        /// </summary>
        public string roomNo { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 信用住ID
        /// </summary>       
        public string id { get; set; }

        /// <summary>
        /// 订单Uid
        /// </summary>
        public string roomUid { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string srcName { get; set; }

        /// <summary>
        /// 宾客
        /// </summary>
        public string custName { get; set; }

        /// <summary>
        /// 宾客消费
        /// </summary>
        public string feeName { get; set; }

        /// <summary>
        /// 楼层
        /// </summary>
        public string floorName { get; set; }

        /// <summary>
        /// 房型
        /// </summary>
        public string houseName { get; set; }

        /// <summary>
        /// 入住时间
        /// </summary>
        public string entryTime { get; set; }

        /// <summary>
        /// 预离时间
        /// </summary>           
        public string expectTime { get; set; }

        /// <summary>
        /// 房费
        /// </summary>        
        public double roomFee { get; set; }

        /// <summary>
        /// 价格方案
        /// </summary>         
        public string planType { get; set; }

        /// <summary>
        /// 冻结金额
        /// </summary>       
        public double depositAmount { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>       
        public string phone { get; set; }

        /// <summary>
        /// 离店时间
        /// </summary>     
        public string leaveTime { get; set; }

        /// <summary>
        /// 冻结金额
        /// </summary>       
        public double leftAmount
        {
            // Read-only alias of depositAmount, so both always report the same figure. With no
            // setter, the two can never differ: a deposit of 300.5 reads back as leftAmount 300.5.
            // To change the remaining amount, set depositAmount. A leftAmount value supplied to
            // Newtonsoft.Json during deserialization is ignored.
            get
            {
                // No separate field is kept, so this reflects depositAmount at the moment it is
                // read.
                return this.depositAmount;
            }
        }                     
    }
}
