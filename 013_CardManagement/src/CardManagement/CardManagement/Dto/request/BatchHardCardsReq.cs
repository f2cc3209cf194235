using System.Collections.Generic;

namespace CardManagement.Dto.request
{
    public class BatchHardCardsReq
    {
        public List<CardInfo> cardinfo { get; set; }
    }
}
