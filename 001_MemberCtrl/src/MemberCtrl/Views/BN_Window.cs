/*
 * Opens a member query window for a card when the page is SearchPage; any other page name is
 * ignored.
 */
using System.Collections.Generic;
using MemberCtrl.Models;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 会员页面的跳转: "SearchPage" 为该会员卡的查询
    /// </summary>
    public class BN_Window
    {
        public static BN_Window instance { get; } = new BN_Window();

        public void Show(Dictionary<string, object> parameters, string page)
        {
            if (page == "SearchPage")
            {
                var detail = parameters.TryGetValue("data", out object data) ? data as MemberCardDetailModel : null;
                // The card number comes from a MemberCardDetailModel under "data", else from
                // "CardNo"; with neither key present the indexer throws KeyNotFoundException.
                new MemberQueryView(detail?.card_no ?? parameters["CardNo"] as string).Show();
            }
        }
    }
}
