/*
 * Carries one call's room identifiers, contact name, creation time as text, staff number, and the
 * numeric fields waittime and num.
 */
namespace BDA01.Models
{
    public class ServiceCallModel
    {
        #region 属性
        public string callId { get; set; }
        public string roomId { get; set; }
        public string roomNo { get; set; }
        public string contName { get; set; }
        public double waittime { get; set; }
        public string createtime { get; set; }
        public string staffNo { get; set; }
        public double num { get; set; }
        #endregion
    }
}
