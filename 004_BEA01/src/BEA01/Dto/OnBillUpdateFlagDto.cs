/*
 * Carries the hand card and room a bill ended up on after a transfer, as filled by the transfer
 * and order helpers of the service extensions.
 */
namespace BEA01.Dto
{
    /// <summary>
    /// 转房/转账后账单所在的手牌与房间
    /// </summary>
    public class OnBillUpdateFlagDto
    {
        public string cardNo { get; set; }
        public string cardId { get; set; }
        public string roomUid { get; set; }
    }
}
