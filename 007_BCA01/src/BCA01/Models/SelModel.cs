namespace BCA01.Models
{
    public class SelModel
    {
        public long id
        {
            get; set;
        }
        public string name
        {
            get; set;
        }
    }

}
