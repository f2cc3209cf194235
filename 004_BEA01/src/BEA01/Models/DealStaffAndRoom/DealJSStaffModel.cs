
/*
 * Carries one registered staff entry with its order, staff, room, card and item, plus several
 * numeric and text status fields. Every member is a plain auto-property with no logic, so values
 * are only what the caller or deserializer sets.
 */
namespace BEA01.Models.DealStaffAndRoom
{
    /// <summary>
    /// 加钟人员（已登记的）实体Model
    /// </summary>
    public class DealJSStaffModel
    {

        public string orderId { get; set; }
        
        public string staffId { get; set; }
    
        public string roomId { get; set; }
        
        public string staffNo { set; get; }
        
        public string roomNo { set; get; }
        
        public string cardId { set; get; }
        
        public string cardNo { set; get; }
        
        public string itemId { set; get; }
        
        public string itemName { set; get; }
      
        public string endTime { set; get; }
        
        public string type { set; get; }
       
        public int sex { set; get; }
        
        public int status { set; get; }
      
        /// <summary>
        /// This text sits beside the numeric status, but nothing here keeps the two in step.
        /// </summary>
        public string statusVal { set; get; }
        
        public int times { set; get; }
       
        public int statusFlg { get; set; }

        /// <summary>
        /// 1 有消费
        /// </summary>
        public string isConsumption { get; set; }

        /// <summary>
        /// 关闭服务/继续服务按钮可否点击
        /// </summary>
        public string enableClick { get; set; }
    }
}
