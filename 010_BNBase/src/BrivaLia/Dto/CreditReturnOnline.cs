using Newtonsoft.Json;

namespace BrivaLia.Dto
{
    public class CreditReturnOnline
    {
        public string outTradeNo { get; set; }
        public string name { get; set; }
    }
}
