namespace BN_Utils.Tips
{
    /// <summary>
    /// DialogHost 中的提示: CloseDialog 为点击遮罩关闭
    /// </summary>
    public static class TipDialog
    {
        public static bool CloseDialog { get; set; }
    }
}
