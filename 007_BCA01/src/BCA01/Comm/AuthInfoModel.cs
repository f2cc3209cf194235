namespace BCA01.Model
{
    /// <summary>
    /// 本次授权 (改价等) 的授权人
    /// </summary>
    public class AuthInfoModel
    {
        public ValidUserModel ValidUser { get; set; } = new ValidUserModel();

        public class ValidUserModel
        {
            /// <summary>
            /// 授权人工号
            /// </summary>
            public string EMP_NO { get; set; }
        }
    }
}
