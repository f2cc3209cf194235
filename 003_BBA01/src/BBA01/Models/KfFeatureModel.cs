/*
 * Pairs an id with a cont text value. Both are plain strings that are stored and returned
 * unchanged and are null until set.
 */
namespace BBA01.Models
{
    public class KfFeatureModel
    {
        private string _id;
        private string _cont;
        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public string cont
        {
            get
            {
                return _cont;
            }
            set
            {
                _cont = value;
            }
        }
    }
}
