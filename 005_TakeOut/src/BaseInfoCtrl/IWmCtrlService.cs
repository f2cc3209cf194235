/*
 * Declares a two-operation contract taking untyped requests; implementers interpret them.
 */
namespace TakeOutCtrl.IServices
{
    public interface IWmCtrlService
    {
        object SettleAccount(object req);

        /// <summary>
        /// Returns a string, unlike SettleAccount's untyped object result.
        /// </summary>
        string ConfirmOrder(object req);
    }
}
