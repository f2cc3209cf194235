namespace BN_Utils.Utils.Printer
{
    /// <summary>
    /// 小票打印
    /// </summary>
    public interface IPrintService
    {
    }
}
