namespace FoodCtrl.Models
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderState
    {
        /// <summary>
        /// 新送达
        /// </summary>
        NewAdd
    }

    /// <summary>
    /// 菜品类别
    /// </summary>
    public enum OrderItemType
    {
        /// <summary>
        /// Food is 0, the default, so an unset ContentType reads as Food.
        /// </summary>
        Food,
        Wine,
        Water,
        NonWine
    }
}
