/*
 * Wraps a dynamic record that has name, price and hours members so a view can show it as one
 * bookable item. The text and price properties read the record on each access, and the four colour
 * strings start from fixed defaults set in the constructor.
 */
using BN_Base.Commands;
using System.Windows;

namespace BN_Base.ViewModels.JsAppoint
{
    /// <summary>
    /// 订单项目
    /// </summary>
    public class AppointItemViewModel: BaseViewModel
    {
        #region 公开属性
        /// <summary>
        /// Members of this dynamic object are resolved at runtime, so nothing checks at
        /// construction that the name, price and hours members exist.
        /// </summary>
        public dynamic model { get; set; }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ItemName => model.name;
        /// <summary>
        /// 项目价格
        /// </summary>
        public double ItemPrice => model.price;
        /// <summary>
        /// 项目时间
        /// </summary>
        public string ItemHours => $"/{model.hours} 小时";

        /// <summary>
        /// These are plain auto-properties, so assigning them raises no change notification and a
        /// bound view sees only the values present when it reads them.
        /// </summary>
        public string ItemNameColor { get; set; }
        public string ItemHoursColor { get; set; }
        public string ItemPriceColor { get; set; }
        public string BackColor { get; set; }
        #endregion
        #region  构造函数
        public AppointItemViewModel(dynamic model)
        {
            this.model = model;
            // The chained assignment gives the name, hours and price text one shared grey.
            this.ItemNameColor = this.ItemHoursColor = this.ItemPriceColor = "#676D76";
            this.BackColor = "#F7F8FA";
        }
        #endregion
    }
}
