/*
 * Sets IsVisIdTypeMode to "Visible" when IsEmpty accepts the trimmed card number, otherwise to
 * "Hidden".
 */
namespace BBA01.ViewModels.KfMode
{
    public partial class KfAddPersonViewModel
    {
        /// <summary>
        /// 实名卡号变更: 无实名卡时须有证件
        /// </summary>
        private void onCardChange(string cardNo)
        {
            this.IsVisIdTypeMode = IsEmpty(cardNo?.Trim()) ? "Visible" : "Hidden";
        }
    }
}
