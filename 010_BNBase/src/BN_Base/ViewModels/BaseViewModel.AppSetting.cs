/*
 * Reads one appSettings value by key and treats it as an on/off switch, so the setting can be
 * checked without parsing it at each call site.
 */
using System.Configuration;

namespace BN_Base.ViewModels {
    public partial class BaseViewModel {
        /// <summary>
        /// 程序设置的开关 (appSettings: true/1 为开)
        /// </summary>
        public bool FunAppSetting(string key) {
            // ConfigurationManager returns null for a key that is not configured, and null then
            // counts as off.
            string value = ConfigurationManager.AppSettings[key];
            // Only "1", or "true" in any letter case, counts as on; "yes", "0" and an empty value
            // all count as off.
            return value == "1" || string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
