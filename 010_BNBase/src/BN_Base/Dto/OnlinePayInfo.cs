namespace BN_Base.Dto
{
    /// <summary>
    /// 聚合支付
    /// </summary>
    public class OnlinePayInfo
    {
        /// <summary>
        /// 商户订单号，商户支付平台唯一标识，重试时保持不变。（32个字符以内、字母和数字的组合)
        /// </summary>
        public string outTradeNo { get; set; }

        /// <summary>
        /// 商品描述，JSAPI最大128字节，其他接口最大25个字符
        /// </summary>
        public string name { get; set; }
    }
}
