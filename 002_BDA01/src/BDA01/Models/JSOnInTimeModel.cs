/*
 * Holds an order that has been assigned and is in service, as string fields plus the Num count.
 * ShowMode2's Common builds one from a waiting order, and OnInTimeMessage carries one.
 */
namespace BDA01.Models
{
    /// <summary>
    /// 已分配 (上钟中) 的单
    /// </summary>
    public class JSOnInTimeModel
    {
        public string OrderId { get; set; }
        public string RoomNo { get; set; }
        public string CardNo { get; set; }
        public string StaffNo { get; set; }
        public string PushNo { get; set; }
        public int Num { get; set; }
        public string TypeId { get; set; }
        public string TypeName { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string Remark { get; set; }
        public string CreateTime { get; set; }
        public string SetTime { get; set; }
    }
}
