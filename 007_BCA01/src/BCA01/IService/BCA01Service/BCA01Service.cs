/*
 * Gives one method per bca01 endpoint. Each method sends the caller's untyped request object to a
 * relative path with HttpType.Post through NetUtil.httpRequest, and returns the reply typed as
 * that endpoint's response class. The class holds no state, so the calls are independent and need
 * no order. Because the request is plain object, nothing here checks its shape, and what happens
 * on a null request or a failed call is up to NetUtil.
 */
using BCA01.Dto;
using BCA01.Models;
using BN_Base.Dto;
using BN_Base.Net;
using System;
using System.Collections.Generic;

namespace BCA01.IService.BCA01Service
{
    public class BCA01Service : IBCA01Service
    {
        public GetItemListRes GetItemList(Object req)
        {
            return NetUtil.httpRequest<GetItemListRes>("bca01/getitemlist", HttpType.Post, req);
        }

        public GetItemTypeListRes GetItemTypeList(Object req)
        {
            return NetUtil.httpRequest<GetItemTypeListRes>("bca01/getitemtypelist", HttpType.Post, req);
        }

        public GetOrderDetailRes GetCardOrderInfo(Object req)
        {
            return NetUtil.httpRequest<GetOrderDetailRes>("bca01/getcardorderinfo", HttpType.Post, req);
        }

        /// <summary>
        /// Both batch updates return BatchUpdateOrderModel but post to different paths: this one to
        /// batchupdateorder, the next to batchupdateroomorder.
        /// </summary>
        public BatchUpdateOrderModel BatchUpdateOrder(Object req)
        {
            return NetUtil.httpRequest<BatchUpdateOrderModel>("bca01/batchupdateorder", HttpType.Post, req);
        }

        public BatchUpdateOrderModel BatchUpdateRoomOrder(Object req)
        {
            return NetUtil.httpRequest<BatchUpdateOrderModel>("bca01/batchupdateroomorder", HttpType.Post, req);
        }

        public StaffSearchRes GetStaffList(Object req)
        {
            return NetUtil.httpRequest<StaffSearchRes>("bca01/getstafflist", HttpType.Post, req);
        }

        /// <summary>
        /// Returns a bare list rather than a wrapper DTO. Each SumListModel carries its own area
        /// name and totals.
        /// </summary>
        public List<SumListModel> GetSumList(Object req)
        {
            return NetUtil.httpRequest<List<SumListModel>>("bca01/getsumlist", HttpType.Post, req);
        }

        public List<ReprintModel> GetRePrintOrderList(Object req)
        {
            return NetUtil.httpRequest<List<ReprintModel>>("bca01/getreprintorderlist", HttpType.Post, req);
        }

        public TagListRes GetTagList(Object req)
        {
            return NetUtil.httpRequest<TagListRes>("bca01/gettaglist", HttpType.Post, req);
        }

        /// <summary>
        /// Returns RoomInfoModel directly, the same type that GetOrderDetailRes.roomInfo uses.
        /// </summary>
        public RoomInfoModel GetRoomDetailNew(Object req)
        {
            return NetUtil.httpRequest<RoomInfoModel>("bca01/getroomdetailnew", HttpType.Post, req);
        }
    }
}
