namespace DRAROTRA.Enums
{
    /// <summary>
    /// 手牌操作的功能: 设为手牌、继续、超时、查看
    /// </summary>
    public enum CardFuncType
    {
        Hand,
        Goon,
        Timeout,
        Detail
    }
}
