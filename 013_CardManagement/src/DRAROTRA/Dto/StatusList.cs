/*
 * Holds one code and name pair, both stored as strings.
 */
namespace DRAROTRA.Dto
{
    public class StatusList
    {
        public string code { get; set; }
        public string name { get; set; }
    }
}
