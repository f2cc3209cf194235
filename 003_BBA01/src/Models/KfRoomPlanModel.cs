namespace BBA01.Models
{
    public class KfRoomPlanModel
    {
    }
}
