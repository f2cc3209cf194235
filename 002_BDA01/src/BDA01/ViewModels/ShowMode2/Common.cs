/*
 * Copies a waiting order into a new in-service model field by field, mapping workType and
 * workTypeName to TypeId and TypeName. Num, Remark and SetTime are not copied, so they keep 0 and
 * null.
 */
using BDA01.Models;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 等候的单 => 上钟的单
    /// </summary>
    public static class Common
    {
        public static JSOnInTimeModel getModelOnIntimeByOnWaiting(JSOnWaitingModel waiting)
        {
            return new JSOnInTimeModel
            {
                OrderId = waiting.orderId,
                RoomNo = waiting.roomNo,
                CardNo = waiting.cardNo,
                StaffNo = waiting.staffNo,
                PushNo = waiting.pushNo,
                TypeId = waiting.workType,
                TypeName = waiting.workTypeName,
                ItemId = waiting.itemId,
                ItemName = waiting.itemName,
                CreateTime = waiting.createTime
            };
        }
    }
}
