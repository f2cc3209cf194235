/*
 * Groups item, staff, room and type text with an integer count; deviceArr is one string, and type
 * is an integer separate from typeName.
 */
namespace BDA01.Models
{
    public class JSVoiceInfoModel
    {
        #region 属性
        public string itemName { get; set; }
        public string staffNo { get; set; }
        public string roomNo { get; set; }
        public string typeName { get; set; }
        public int times { get; set; }
        public string deviceArr { get; set; }
        public int type { get; set; }
        #endregion
    }
}
