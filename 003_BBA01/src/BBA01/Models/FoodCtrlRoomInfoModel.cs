/*
 * Carries a single room number string and has no behavior.
 */
namespace BBA01.Models
{
    public class FoodCtrlRoomInfoModel
    {
        public string roomNo { get; set; }
    }
}
