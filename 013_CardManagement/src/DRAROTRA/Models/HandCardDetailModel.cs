using System;
using System.Collections.Generic;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 手牌卡对象 模型
    /// </summary>
    public partial class HandCardDetailModel
    {

        /// <summary>
        /// 手牌卡ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }

        /// <summary>
        /// 卡名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 状态（-1:预办 0:停用 1:启用）
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 卡类型（1：使用次数限制，2：时长限制，3：金额限制）
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 卡类型名称
        /// </summary>
        public string typeName { get; set; }

        /// <summary>
        /// 卡线下剩余服务名称
        /// </summary>
        public string serverName { get; set; }

        /// <summary>
        /// 卡线下剩余服务价格
        /// </summary>
        public double serverPrice { get; set; }

        /// <summary>
        /// 卡线下剩余服务时显
        /// </summary>
        public string timeStr { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createtime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 开卡时间
        /// </summary>
        public string openCardTime { get; set; }

        /// <summary>
        /// 绑定场卡Id
        /// </summary>
        public string cardIds { get; set; }

        /// <summary>
        /// 绑定场卡号
        /// </summary>
        public string cardnos { get; set; }

        /// <summary>
        /// 充值支付明细列表
        /// </summary>
        public List<DepositPayDetail> depositList { get; set; }

        /// <summary>
        /// 手牌卡ID
        /// </summary>
        public string SysNo
        {
            // Read-only alias of id; set id to change it.
            get { return id; }
        }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo
        {
            // CardNo, HandCardCode, HandNo and HandId all read cardno. CardNo and HandNo also
            // write it, so a change through one shows in all of them.
            get { return cardno; }
            set { cardno = value; }
        }

        /// <summary>
        /// 开牌时间
        /// </summary>
        public string InTime
        {
            // Read-only alias of openCardTime, not of createtime.
            get { return openCardTime; }
        }

        /// <summary>
        /// 读卡器读出的物理编号
        /// </summary>
        public string RFID_Num { get; set; }

        /// <summary>
        /// 手牌状态 (1 有效)
        /// </summary>
        public int CardExStatus
        {
            // Returns the same status value as CardState, so there is no separate validity flag.
            get { return status; }
        }

        /// <summary>
        /// 手牌状态 (1 有效 2 无效)
        /// </summary>
        public int CardState
        {
            // Writes status directly, so values outside the listed -1, 0 and 1 are stored
            // unchanged.
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 退卡时间
        /// </summary>
        public DateTime CheckOutTime { get; set; }

        /// <summary>
        /// 手牌号 (单房界面的写法)
        /// </summary>
        public string HandCardCode
        {
            get { return cardno; }
        }

        /// <summary>
        /// 是本房间的手牌
        /// </summary>
        public bool IsCheck { get; set; }

        /// <summary>
        /// 手牌号与手牌卡号 (补卡面板、开牌界面的写法)
        /// </summary>
        public string HandNo
        {
            get { return cardno; }
            set { cardno = value; }
        }

        /// <summary>
        /// Returns cardno, not id.
        /// </summary>
        public string HandId
        {
            get { return cardno; }
        }
    }

    /// <summary>
    /// 充值支付明细对象 模型
    /// </summary>
    public class DepositPayDetail
    {
        /// <summary>
        /// 充值支付明细ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 卡ID
        /// </summary>
        public string hardCardId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string hardCardNo { get; set; }

        /// <summary>
        /// 卡名称
        /// </summary>
        public string pmName { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public double payAmount { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string payTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 充值返回在线支付Id
        /// </summary>
        public string onlinePayId { get; set; }

        /// <summary>
        /// 是否收入（退还为支出）
        /// </summary>
        public bool IsAplus
        {
            // Zero counts as income, and only a negative payAmount is a refund.
            get { return payAmount >= 0; }
        }

        /// <summary>
        /// 金额
        /// </summary>
        public double Amt
        {
            // Magnitude only, for display. For example, payAmount -50 gives Amt 50 with IsAplus
            // false.
            get { return Math.Abs(payAmount); }
        }
    }
}
