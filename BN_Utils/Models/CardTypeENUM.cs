namespace BN_Utils.Models
{
    /// <summary>
    /// 卡的种类 (卡内码表的 CardType)
    /// </summary>
    public enum CardTypeENUM
    {
        /// <summary>手牌</summary>
        HandCard = 0,
        /// <summary>管理卡</summary>
        ManageCard = 1,
        /// <summary>终端卡</summary>
        TerminalCard = 2,
        /// <summary>员工卡</summary>
        StaffCard = 3
    }
}
