/*
 * Four-string room group record, derived from BaseViewModel without adding behavior.
 */
namespace BBA01.Models
{
    public class GroupRoomModel : BN_Base.ViewModels.BaseViewModel
    {
        public string code { get; set; }
        public string groupRoom { get; set; }
        public string remark { get; set; }
        public string groupKey { get; set; }
    }
}
