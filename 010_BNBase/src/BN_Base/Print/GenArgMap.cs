namespace BN_Base
{
    /// <summary>
    /// 本机服务的结果: result 0 成功, message 失败的原因
    /// </summary>
    public class GenArgMap
    {
        public int result { get; set; }

        public string message { get; set; }
    }
}
