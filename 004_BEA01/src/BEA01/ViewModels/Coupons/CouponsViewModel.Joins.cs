/*
 * Empties both selection collections, so the dialog ends with nothing chosen.
 */
namespace BEA01.ViewModels.Coupons
{
    public partial class CouponsViewModel
    {
        /// <summary>
        /// 取消: 不选券
        /// </summary>
        public void ReTourn()
        {
            SourceSelectedCoupons.Clear();
            HashSelectedCoupons.Clear();
        }
    }
}
