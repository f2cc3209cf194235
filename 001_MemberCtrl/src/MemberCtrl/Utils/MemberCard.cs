/*
 * Returns the refusal message for an action on a sub-card (type 22), or null when the action is
 * allowed.
 */
using System.Collections.Generic;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Utils
{
    /// <summary>
    /// 会员卡可做的操作
    /// </summary>
    public static class MemberCard
    {
        /// <summary>
        /// 该类型的卡不能挂失的原因, 能挂失时为 null
        /// </summary>
        public static string GetFailureInfo(int memberCardType)
        {
            return MemberType.IsOnly22(memberCardType) ? "副卡不能单独挂失" : null;
        }

        /// <summary>
        /// 该类型的卡不能同时选这些权限的原因, 能选时为 null
        /// </summary>
        public static string GetFailureInfo(int memberCardType, List<MemberAuthViewModel> validCards)
        {
            // A sub-card may carry one permission: with 0 or 1 entries this returns null, and with
            // 2 or more it returns the message. validCards is only read for type 22, so it must be
            // non-null in that case.
            return MemberType.IsOnly22(memberCardType) && validCards.Count > 1 ? "副卡只能选择一种权限" : null;
        }
    }
}
