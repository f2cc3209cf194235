using System;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 卡存款
    /// </summary>
    public class QueryCardBillModel
    {
        #region 输入字段 

        /// <summary>
        /// ID
        /// </summary>
        public String id { get; set; }

        /// <summary>
        /// 卡ID
        /// </summary>
        public String cardno { get; set; }

        /// <summary>
        /// 卡名
        /// </summary>
        public String name { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public Double num { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public Double price { get; set; }

        /// <summary>
        /// 员工查询码
        /// </summary>
        public String staffNo { get; set; }

        /// <summary>
        /// 包房
        /// </summary>
        public String roomNo { get; set; }

        /// <summary>
        /// 售出时间
        /// </summary>
        public String createtime { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public Double amount { get; set; }

        /// <summary>
        /// 区域
        /// </summary>
        public String area_name { get; set; }

        /// <summary>
        /// 售票类型
        /// </summary>
        public String serverType { get; set; }

        /// <summary>
        /// 打印小票
        /// </summary>
        public Int32 is_pack_ticket { get; set; }

        /// <summary>
        /// 商品
        /// </summary>
        public String itemId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public Int32 status { get; set; }

        /// <summary>
        /// 操作ID
        /// </summary>
        public String pushId { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public String pushNo { get; set; }

        /// <summary>
        /// 原始卡ID
        /// </summary>
        public String oldCardId { get; set; }

        /// <summary>
        /// 原始卡NO
        /// </summary>
        public String oldCardNo { get; set; }

        /// <summary>
        /// 初始卡
        /// </summary>
        public String srcOldCardNo { get; set; }

        #endregion

        /// <summary>
        /// 卡ＩＤ
        /// </summary>
        public String CardNo
        {
            // Read-only and has no backing field of its own, so it always mirrors whatever
            // oldCardNo holds at the moment it is read.
            get
            {
                // Returns oldCardNo, not cardno. For example, oldCardNo "A1" with cardno "B2"
                // gives "A1". If only cardno is set, this returns null.
                return oldCardNo;
            }
        }
    }
}
