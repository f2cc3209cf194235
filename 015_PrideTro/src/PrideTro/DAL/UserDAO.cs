/*
 * Counts QS_User rows that match the staff number and password, passed as parameters @p0 and @p1;
 * a count of 0 means the login failed.
 */
using PrideTro.Utils;
using System;

namespace PrideTro.DAL
{
    /// <summary>
    /// 员工 (QS_User)
    /// </summary>
    public static class UserDAO
    {
        /// <summary>
        /// 登录验证, 返回匹配的员工数 (0: 失败)
        /// </summary>
        public static int LoginVerific(string userNo, string userPwd, string cardUid, string mode)
        {
            var data = DbHandler.GetInstance().Query("select count(*) from QS_User where UserNo = @p0 and UserPwd = @p1", userNo, userPwd);
            // count(*) without grouping returns exactly one row, so row 0, column 0 exists.
            return Convert.ToInt32(data.Tables[0].Rows[0][0]);
        }
    }
}
