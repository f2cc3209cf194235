namespace BCA01.ViewModels
{
    /// <summary>
    /// 订单行的一种计价方式 (3: 改价)
    /// </summary>
    public class OrderCalculateTypeViewModel
    {
        public int calculateType { get; set; }
    }
}
