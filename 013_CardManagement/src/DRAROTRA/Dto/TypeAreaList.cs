/*
 * Same shape as StatusList: a string code paired with a name.
 */
namespace DRAROTRA.Dto
{
    public class TypeAreaList
    {
        public string code { get; set; }
        public string name { get; set; }
    }
}
