namespace BasicDataUtils.DataReference {
    /// <summary>
    /// 语音播报的设置: 语音 (SelectVoice: "google" / "hk-voice") 与循环播报
    /// </summary>
    public class VoiceConfigModel {
        public string SelectVoice { get; set; } = "google";

        public DoubleDownConfigModel DoubleDownConfig { get; set; } = new DoubleDownConfigModel();
    }

    /// <summary>
    /// 循环播报: 播报的种类 (menu / room / serv / none) 与间隔 (分钟)
    /// </summary>
    public class DoubleDownConfigModel {
        /// <summary>
        /// StaffVoiceViewModel compares this text exactly: with google only menu, room and serv
        /// play.
        /// </summary>
        public string VoiceType { get; set; } = "room";

        /// <summary>
        /// Minutes as text. StaffVoiceViewModel multiplies int.Parse of it by 60000, so "2" gives
        /// 120000 ms and non-numeric text throws.
        /// </summary>
        public string LoopTaskTime { get; set; } = "1";
    }
}
