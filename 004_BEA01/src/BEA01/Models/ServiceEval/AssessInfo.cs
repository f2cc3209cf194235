/*
 * Pairs an id with a name in a small partial data class, with no checks on either value.
 */
namespace BEA01.Models.ServiceEval
{
    public partial class AssessInfo
    {
        public string id
        {
            get;
            set;
        }
        public string name
        {
            get;
            set;
        }
    }
}
