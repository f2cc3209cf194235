namespace BN_Base.Comm
{
    /// <summary>
    /// 系统设置的代码 (GetSystemSetting)
    /// </summary>
    public enum SystemSettingCodeEnum
    {
        /// <summary>
        /// 手牌类型
        /// </summary>
        HandType,

        /// <summary>
        /// 串口读卡器的卡列表
        /// </summary>
        CarLis
    }
}
