/*
 * Verification-code record posted as the body of the save and clear verification-code requests.
 */
namespace BAA00
{
    /// <summary>
    /// 授权码记录
    /// </summary>
    public class BAA0001_Data
    {
        public string vensigntext { get; set; }

        public uint verflag { get; set; }

        public string frm { get; set; }

        public string verno { get; set; }

        public string vercode { get; set; }
    }
}
