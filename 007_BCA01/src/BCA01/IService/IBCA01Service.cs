using BCA01.Dto;
using BCA01.Models;
using BN_Base.Dto;
using System;
using System.Collections.Generic;

namespace BCA01.IService
{
    /// <summary>
    /// Every query takes an untyped request object, so the shape of each request is set by the
    /// implementation, not by this contract. BatchUpdateOrder and BatchUpdateRoomOrder both answer
    /// with BatchUpdateOrderModel, which also carries the created order number in orderId, so
    /// callers read results from the same type they send.
    /// </summary>
    public interface IBCA01Service
    {
        /// <summary>
        /// 查询项目列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        GetItemListRes GetItemList(Object req);
        /// <summary>
        /// 查询医嘱类型列
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        GetItemTypeListRes GetItemTypeList(Object req);
        /// <summary>
        /// 获取医嘱单单条
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        GetOrderDetailRes GetCardOrderInfo(Object req);
        /// <summary>
        /// 批量操作补余
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        BatchUpdateOrderModel BatchUpdateOrder(Object obj);
        /// <summary>
        /// 统计
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        List<SumListModel> GetSumList(Object req);
        /// <summary>
        /// 补打
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        List<ReprintModel> GetRePrintOrderList(Object req);
        /// <summary>
        /// 查询组列表
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        StaffSearchRes GetStaffList(Object req);
        /// <summary>
        /// 查询标签数据
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        TagListRes GetTagList(Object req);
        /// <summary>
        /// 医嘱-查询病房
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        RoomInfoModel GetRoomDetailNew(Object req);
        /// <summary>
        /// 批量保存新模式下医生端的操作医嘱数据
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        BatchUpdateOrderModel BatchUpdateRoomOrder(Object req);
    }
}
