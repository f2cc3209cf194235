namespace BN_Base.ViewModels
{
    /// <summary>
    /// 同步屏上显示的帐单 (MQTT 推送的 JSON)
    /// </summary>
    public class OrderViewModel
    {
        public string ClubName { get; set; }

        public string DevNameTag { get; set; }

        /// <summary>
        /// 业务类型 (2 = 可打印的结账)
        /// </summary>
        public int ybusiness { get; set; }

        public bool CanPrint { get; set; }

        public string DevType { get; set; }

        public string StartTime { get; set; }

        public bool IsShowJs { get; set; }

        public bool IsShowBatch { get; set; }
    }

    /// <summary>
    /// MQTT 推送的派工 (JSASSIGN#...)
    /// </summary>
    public class JsAssignMqModel
    {
        public JsAssignViewModel detail { get; set; }
    }
}
