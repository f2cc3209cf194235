using BN_Base.Model;
using SystemConfigure;
using System.Security.Cryptography;

namespace BNManagerProject.Models
{
    public class NoticeModel
    {
        private int _type;
        private string _notice;
        public int type 
        {
            get { return _type; }
            set {  _type = value; }
        }
        public string notice
        {
            get {return _notice; }
            set {  _notice = value; }
        }
    }
}
