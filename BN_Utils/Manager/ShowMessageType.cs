namespace BN_Utils.Manager
{
    /// <summary>
    /// 提示的样式 (U.M.Msg)
    /// </summary>
    public enum ShowMessageType
    {
        INFORMATION_YELLOW,
        INFORMATION_ENCELADUS
    }
}
