namespace BCA01.Models
{
    public class TagModel
    {
        public long id
        {
            get; set;
        }

        public string name
        {
            get; set;
        }
        public int mulFlg
        {
            get; set;
        }
        public System.Collections.Generic.List<SelModel> sels
        {
            get; set;
        }
    }
}
