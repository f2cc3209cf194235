using System.Collections.Generic;

namespace BN_Base.Views
{
    public partial class FuncAuthView
    {
        /// <summary>
        /// 授权的功能代码
        /// </summary>
        public string funcRightCode { get; set; }

        /// <summary>
        /// 授权请求的参数 (BranchCode, RFIDNum …)
        /// </summary>
        public Dictionary<string, object> _params { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// 授权人 (输入的用户名)
        /// </summary>
        public string authUser => this.txtUserName.Text;
    }
}
