using System.Collections.Generic;

namespace DRAROTRA.Dto.request
{
    public class BatchHardCardsReq
    {
        public List<CardInfo> cardinfo { get; set; }
    }
}
