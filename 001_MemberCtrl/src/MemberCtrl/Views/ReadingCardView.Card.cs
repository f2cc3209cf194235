/*
 * Reads member cards for this window. The window registers itself with the card reader and starts
 * it, then turns each card UID it receives into a member card through GetMemberInfo. The result is
 * kept in Card.
 */
using System.Linq;
using BN_Base.Comm;
using BN_Utils;
using BN_Utils.Utils.MemberCard;
using MemberCtrl.IServices;
using MemberCtrl.Models;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 读卡: 开读卡器, 读到的卡查出会员卡号
    /// </summary>
    public partial class ReadingCardView
    {
        /// <summary>
        /// A service instance is created by default. It can be replaced through the setter, since
        /// HandleCardUid only uses this property.
        /// </summary>
        public IMemberService memberService { get; set; } = new IServices.MemberService.MemberService();

        /// <summary>
        /// 读到的卡 (未查到为 null)
        /// </summary>
        public MemberCardModel Card { get; private set; }

        private void InitCardReader()
        {
            // The delegate must be registered before Excute starts reading, so the card events
            // reach this window. The reader is released when the window closes.
            MemberCardOriginExcute.SetMemberCardExecuteDelegate(this);
            MemberCardOriginExcute.Excute();
            this.Closed += (d, o) => MemberCardOriginExcute.Dispose();
        }

        /// <summary>
        /// 查出读到的卡 (GetMemberInfo)
        /// </summary>
        private void HandleCardUid(string cardUid)
        {
            try
            {
                // Keeps only the first card of the response. A null response or an empty card list
                // sets Card to null.
                this.Card = this.memberService.GetMemberInfo(new { cardUid })?.cardList?.FirstOrDefault();
            }
            catch (BnException ex)
            {
                // On a BnException only a log entry is written. Card is not reassigned, so it
                // keeps whatever value it had before.
                LogHelper.Error("读卡查询会员失败", ex);
            }
        }
    }
}
