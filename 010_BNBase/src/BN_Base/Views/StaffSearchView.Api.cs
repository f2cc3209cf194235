/*
 * Supplies two fixed edit colours, and Read builds a fresh instance on each call without loading
 * anything from storage.
 */
namespace BN_Base.Views
{
    public partial class StaffSearchView
    {
        /// <summary>
        /// 编辑样式的颜色
        /// </summary>
        private class SystemConfig
        {
            public string EditForeground { get; } = "#FFFFFF";

            public string EditBackground { get; } = "#3F51B5";

            public static SystemConfig Read() => new SystemConfig();
        }
    }
}
