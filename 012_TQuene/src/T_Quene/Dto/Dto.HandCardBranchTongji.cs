/*
 * Carries two settable string values, hardCardId and cardNo, with no logic.
 */
namespace T_Quene.Dto
{
    public class CompleteHandCardDto
    {
        public string hardCardId { get; set; }
        public string cardNo { get; set; }
    }
}
