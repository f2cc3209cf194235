/*
 * Carries one appointment order's details for transfer: customer, phone, lock code, order type
 * code and time, plus the booked rooms or tables as AppointResInfo entries and the items as
 * JsRoomModel entries.
 */
using System;
using System.Collections.Generic;
using BN_Base.Model.JsAppoint;

namespace BN_Base.Dto
{
    public class AppointOrderDetailRes
    {
        //客户名称
        public String custName { get; set; }
        //手机号
        public String phone { get; set; }
        //0打开 1锁台
        public int roomLock { get; set; }
        /// <summary>
        /// remark and orderTime are plain strings; nothing here parses or checks the time format.
        /// </summary>
        public String remark { get; set; }
        public String orderTime { get; set; }
        //0散客 1客户 2台位预订 3客户宴请
        public int typeId { get; set; }

        public int isSend { get; set; }

        public int man { get; set; }
        public int women { get; set; }
        public int other { get; set; }
        public string pushId { get; set; }
        public int sex { get; set; }
        public string pushNo { get; set; }
        //房间
        public List<AppointResInfo> resInfos { get; set; }
        //项目，目前来看一般只有一个项目所以有问就用rooms
        public List<JsRoomModel> rooms { get; set; }
        /// <summary>
        /// orderType is a string, apart from the numeric typeId code above.
        /// </summary>
        public int orderNum { get; set; }
        public string orderType { get; set; }
    }
}
