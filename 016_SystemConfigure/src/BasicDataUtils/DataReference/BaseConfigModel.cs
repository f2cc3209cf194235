/*
 * Process-wide voice settings, created with defaults so that VoiceConfig starts non-null.
 */
namespace BasicDataUtils.DataReference {
    /// <summary>
    /// 本机的设置
    /// </summary>
    public static class BaseConfigModel {
        public static VoiceConfigModel VoiceConfig { get; set; } = new VoiceConfigModel();
    }
}
