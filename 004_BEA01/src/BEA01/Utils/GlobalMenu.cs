/*
 * Holds static settings for the checkout screen: the two type-1 tabs (card checkout and room
 * checkout), each keyed by a constant code, plus the tab button colours and access to appSettings.
 * Every caller shares the same static tab list instance.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace BEA01.Utils
{
    /// <summary>
    /// 结账主界面的页签 (类型 1): 手牌结账, 房间结账
    /// </summary>
    public static class GlobalMenu
    {
        public const string CardMenu = "BEA01_CARD";
        public const string RoomMenu = "BEA01_ROOM";

        /// <summary>
        /// The property has no setter, but the list and its items can still be changed, and any
        /// change is seen by every caller.
        /// </summary>
        public static List<GlobalMenuItem> StandardGlobalMenu { get; } = new List<GlobalMenuItem>
        {
            new GlobalMenuItem { MenuType = 1, MenuName = "手牌结账", MenuCode = CardMenu },
            new GlobalMenuItem { MenuType = 1, MenuName = "房间结账", MenuCode = RoomMenu }
        };
    }

    public class GlobalMenuItem
    {
        public int MenuType { get; set; }
        public string MenuName { get; set; }
        public string MenuCode { get; set; }
        public object MenuEventArgs { get; set; }
    }

    /// <summary>
    /// 页签按钮的颜色
    /// </summary>
    public static class GlobalForm
    {
        public static string ForgroundColor => "#333333";
        public static string BackgroundColor => "#dfedfd";
    }

    /// <summary>
    /// 程序设定 (App.config appSettings)
    /// </summary>
    public static class ClientHelper
    {
        public static NameValueCollection ConfigHelper => ConfigurationManager.AppSettings;
    }
}
