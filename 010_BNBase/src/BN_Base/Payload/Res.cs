namespace BN_Base.Payload
{
    /// <summary>
    /// 服务调用的结果: 成功与否, 数据, 失败时的消息编码
    /// </summary>
    public class Res<T>
    {
        public bool isSucceed { get; set; }

        public T body { get; set; }

        public string messageCode { get; set; }
    }
}
