/*
 * Wraps a single message id string, null until set, with no other members.
 */
namespace BEA01.Models
{
    public class VIPSmsModel
    {
        public string bnSmsMsgId
        {
            get;
            set;
        }
    }
}
