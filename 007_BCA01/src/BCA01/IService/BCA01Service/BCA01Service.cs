using BCA01.Dto;
using BCA01.Models;
using BN_Base;
using BN_Utils;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;

namespace BCA01.IService.BCA01Service
{
    public class BCA01Service : IBCA01Service
    {
        public GetItemListRes GetItemList(Object req)
        {
            return null;
        }

        public GetItemTypeListRes GetItemTypeList(Object req)
        {
            return null;
        }

        public GetOrderDetailRes GetCardOrderInfo(Object req)
        {
            return null;
        }

        public BatchUpdateOrderModel BatchUpdateOrder(Object req)
        {
            return null;
        }

        public BatchUpdateOrderModel BatchUpdateRoomOrder(Object req)
        {
            return null;
        }

        public StaffSearchRes GetStaffList(Object req)
        {
            return null;
        }

        public List<SumListModel> GetSumList(Object req)
        {
            return null;
        }

        public List<ReprintModel> GetRePrintOrderList(Object req)
        {
            return null;
        }

        public TagListRes GetTagList(Object req)
        {
            return null;
        }

        public RoomInfoModel GetRoomDetailNew(Object req)
        {
            return null;
        }
    }
}
