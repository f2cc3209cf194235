using BN_Base.Comm;

namespace BCA01
{
    /// <summary>
    /// 本模块的工具
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 文字 => 数值 (不是数值时为 0)
        /// </summary>
        public static double ParseToDouble(string text)
        {
            return double.TryParse((text ?? "").Trim(), out var value) ? value : 0;
        }

        /// <summary>
        /// 当前门店的上下文
        /// </summary>
        public class AppContext
        {
            public static AppContext Current { get; } = new AppContext();

            /// <summary>
            /// 门店编号 (登录时取得)
            /// </summary>
            public string StoreId => Common.storeId;

            /// <summary>
            /// 选中项的底色
            /// </summary>
            public string TemplateColor { get; set; } = "#2196F3";
        }
    }
}
