namespace BEA01.Models.ServiceEval
{
    public class AssessInfo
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
