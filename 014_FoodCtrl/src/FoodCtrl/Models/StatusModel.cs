/*
 * Holds one integer status flag, an element of the GetStatusList result.
 */
namespace FoodCtrl.Models
{
   public class StatusModel
    {

        /// <summary>
        /// 状态位
        /// </summary>
        public int num { get; set; }
    }
}
