using System.Collections.Generic;

namespace BCA01.Dto
{
    public class GetOrderDetailRes
    {
        public BCA01.Models.HandCardModel cardInfo
        {
            get; set;
        }

        public BCA01.Models.RoomInfoModel roomInfo
        {
            get; set;
        }

        public double amount
        {
            get; set;
        }

        public System.Collections.Generic.List<Models.OrderItemModel> orderList
        {
            get; set;
        }

        public BN_Base.Model.ChgTpItem.TpItemInfoModel pkgInfo
        {
            get; set;
        }
    }
}
