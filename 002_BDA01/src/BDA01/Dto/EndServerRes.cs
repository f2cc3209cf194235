/*
 * Holds the reply of the end-service route; EndServer returns only its printlist string.
 */
namespace BDA01.Dto
{
    public class EndServerRes
    {
        public string printlist { get; set; }
    }
}
