namespace BN_Utils
{
    /// <summary>
    /// 角色: Type "2" 收银 (售卡时须选营业员)
    /// </summary>
    public class DeviceRole
    {
        public string Type { get; set; }
    }
}
