/*
 * Provides resource keys for the booking edit page's prompts. On first use of the class it adds
 * the built-in Chinese text for each key the application resources do not already define. Existing
 * resources win, so a theme or language file can replace any of these texts.
 */
using System.Collections.Generic;
using System.Windows;

namespace BN_Base.ViewModels.JsAppoint
{
    /// <summary>
    /// 预约编辑页的提示文本资源键; 程序资源里没有的键, 第一次使用时以这里的中文加入程序资源
    /// </summary>
    public static class ResourceToken
    {
        /// <summary>
        /// Each token's value is its resource key. It must match a key in Texts to get the default
        /// text.
        /// </summary>
        public static readonly string SelectItem = "SelectItem";
        public static readonly string ServerError = "ServerError";
        public static readonly string DataRequestFailed = "DataRequestFailed";
        public static readonly string DataFormatError = "DataFormatError";
        public static readonly string PlsChoosePersonScheduling = "PlsChoosePersonScheduling";
        public static readonly string ChoosePropsMsg = "ChoosePropsMsg";

        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "SelectItem", "选择项目" },
            { "ServerError", "服务器错误: {0}" },
            { "DataRequestFailed", "数据请求失败" },
            { "DataFormatError", "请填写预约日期、时间、人数和电话" },
            { "PlsChoosePersonScheduling", "请选择人数或指定技师" },
            { "ChoosePropsMsg", "请选择项目" },
            { "DateValidMsg", "预约时间须晚于现在" },
            { "RemarkMaxMsg", "备注不能超过100字" },
            { "SaveSuccess", "保存成功" },
        };

        /// <summary>
        /// The static constructor runs once, before the first use of a member. If no WPF
        /// application exists at that point, the defaults are never added later.
        /// </summary>
        static ResourceToken()
        {
            var resources = Application.Current?.Resources;
            if (resources == null)
            {
                return;
            }
            foreach (var text in Texts)
            {
                if (!resources.Contains(text.Key))
                {
                    // Keys that are already present are left unchanged, so this never overwrites a
                    // loaded resource.
                    resources[text.Key] = text.Value;
                }
            }
        }
    }
}
