/*
 * Supplies one ARGB colour string, an opaque light grey, for credit-list row backgrounds.
 */
namespace BEA01.ViewModels.CreditPay
{
    /// <summary>
    /// 购物金列表的颜色
    /// </summary>
    public static class Resource
    {
        public const string RowCreditBackColor = "#FFF5F5F5";
    }
}
