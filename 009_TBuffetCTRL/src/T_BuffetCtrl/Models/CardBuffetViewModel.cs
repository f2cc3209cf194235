using System.ComponentModel.DataAnnotations.Schema;

namespace T_BuffetCtrl.Models
{
    /// <summary>
    /// 就餐卡的使用状态
    /// </summary>
    [Table("MealCard")]
    public class CardBuffetViewModel
    {
        /// <summary>
        /// 员工卡号
        /// </summary>
        public string STAFFID { get; set; }

        /// <summary>
        /// "1" 正在使用
        /// </summary>
        public string SITUATION { get; set; }
    }
}
