// ToCheckoutUtil (a utility library the code names and the first commit lacks): only what T_Quene calls.
namespace ToCheckoutUtil
{
    public enum ResultCodeEnum
    {
        SUCCESS,
        FAIL
    }

    /// <summary>
    /// 设备状态
    /// </summary>
    public enum DeviceStatusCode
    {
        NORMAL,
        ERROR
    }

    /// <summary>
    /// 调用结果: flag 成功与否, datas 数据, message 失败原因
    /// </summary>
    public class ResultDto<T>
    {
        public ResultCodeEnum flag { get; set; }

        public T datas { get; set; }

        public string message { get; set; }
    }
}
