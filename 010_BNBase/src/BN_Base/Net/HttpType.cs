namespace BN_Base.Net
{
    /// <summary>
    /// 请求方式
    /// </summary>
    public enum HttpType
    {
        Post
    }
}
