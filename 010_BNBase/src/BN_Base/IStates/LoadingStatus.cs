namespace BN_Base
{
    /// <summary>
    /// 加载状态: 以 Method ("Get"/"Post") 向服务端请求 Form
    /// </summary>
    public class LoadingStatus : IStates.Status
    {
        public string Method { get; }

        public LoadFormModel Form { get; }

        public LoadingStatus(string method, LoadFormModel form)
        {
            Method = method;
            Form = form;
        }
    }
}
