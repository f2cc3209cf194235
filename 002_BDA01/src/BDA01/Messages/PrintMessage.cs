/*
 * Carries one service slip to print. StaffOperatorViewModel receives it through the default
 * messenger and prints it only when Action equals "PrintSignleCard". It prints the room, card,
 * type, item, server staff number, Num, settlement flag and SetTime as text lines.
 */
namespace BDA01.Messages
{
    /// <summary>
    /// 打印一张上钟单 (Action "PrintSignleCard")
    /// </summary>
    public class PrintMessage
    {
        public string Action { get; set; }
        public string RoomCode { get; set; }
        public string CardNo { get; set; }
        public string TypeName { get; set; }
        public string ItemName { get; set; }
        public string AssignStaffId { get; set; }
        public string AssignStaffNo { get; set; }
        public string AssignStaffName { get; set; }
        public string ServerStaffId { get; set; }
        public string ServerStaffNo { get; set; }
        public string ServerStaffName { get; set; }
        public int Num { get; set; }
        public string Remark { get; set; }
        public string IsPaySettlement { get; set; }
        public string SetTime { get; set; }
    }
}
