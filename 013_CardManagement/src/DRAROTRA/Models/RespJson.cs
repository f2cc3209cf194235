/*
 * A server reply: raw code, message text and an untyped data payload.
 */
namespace DRAROTRA.Models
{
    /// <summary>
    /// 服务端应答
    /// </summary>
    public class RespJson
    {
        public string code { get; set; }

        public string message { get; set; }

        public object data { get; set; }
    }
}
