/*
 * Describes one booked room or table in an order, with its lock flag, assigned staff, consumption
 * item and server group.
 */
using System;

namespace BN_Base.Dto
{
    public class AppointResInfo
    {

        /// <summary>
        /// A bool, unlike the order-level roomLock, which is an int code.
        /// </summary>
        public bool isLock { get; set; }
        //预约房间台位
        public String itemId { get; set; }
        //房间台位名称
        public String itemName { get; set; }
        //0 房间 1台位(可以不用管)
        public String workType { get; set; }
        public String workTypeName { get; set; }
        //类型
        public String typeId { get; set; }

        public String staffId { get; set; }

        public String staffNo { get; set; }
        //消费项目
        public String infoId { get; set; }
        //技师推送用的分组
        public String serverTypeId { get; set; }

        public String serverTypeName { get; set; }
    }
}
