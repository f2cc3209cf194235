/*
 * Checks hand card numbers against an 18 to 19 digit pattern and shows the current card in the
 * window title.
 */
using System.Text.RegularExpressions;

namespace DRAROTRA.Views
{
    public partial class OperatorView
    {
        /// <summary>
        /// 已输入过手牌
        /// </summary>
        public bool Flag { get; set; }

        /// <summary>
        /// 手牌编号: 18/19 位数字
        /// </summary>
        public bool ValidateCardNo(string cardNo)
        {
            // Null is treated as an empty string, so the method returns false instead of throwing.
            return Regex.IsMatch(cardNo ?? "", "^[0-9]{18,19}$");
        }

        /// <summary>
        /// 标题显示当前手牌
        /// </summary>
        public void BaseValidateCardNo(string cardNo)
        {
            this.Title = "手牌操作 " + cardNo;
        }
    }
}
