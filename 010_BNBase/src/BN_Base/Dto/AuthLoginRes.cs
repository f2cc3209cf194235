/*
 * Login result holding the user's info, their role permission list, and a secret and token string.
 */
using System.Collections.Generic;
using BN_Base.Model;

namespace BN_Base.Dto
{
    public class AuthLoginRes
    {
        public UserInfoModel userInfo { get; set; }
        public List<RoleAuthModel> roleAuthList { get; set; }
        public string secret { get; set; }
        public string token { get; set; }
    }
}
