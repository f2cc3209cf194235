namespace BN_Utils.Models
{
    /// <summary>
    /// 卡的状态 (卡内码表的 CardStatus)
    /// </summary>
    public enum CardStatusENUM
    {
        /// <summary>正常</summary>
        Normal = 0,
        /// <summary>停用</summary>
        Disabled = 1,
        /// <summary>挂失</summary>
        Lost = 2
    }
}
