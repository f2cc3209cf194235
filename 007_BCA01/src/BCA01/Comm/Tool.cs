/*
 * Renders a stored-procedure call as a single SQL text line, inlining each parameter value:
 * strings are quoted and null is written as null.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace BCA01.Comm
{
    public static class Tool
    {
        /// <summary>
        /// 存储过程的调用语句: exec proc @a='x',@b=1 (字符串中的单引号双写)
        /// </summary>
        public static string GetProc(string proc, IEnumerable<SqlParameter> param)
        {
            // Example: parameters a = "O'Neil" and b = 1 give exec p @a='O''Neil',@b=1; non-string
            // values are written with ToString.
            var args = param.Select(p => "@" + p.ParameterName + "=" + (p.Value == null ? "null" : p.Value is string ? "'" + ((string)p.Value).Replace("'", "''") + "'" : p.Value.ToString()));
            return "exec " + proc + " " + string.Join(",", args);
        }

        /// <summary>
        /// Lets callers pass parameters inline; it forwards to the enumerable overload.
        /// </summary>
        public static string GetProc(string proc, params SqlParameter[] param)
        {
            return GetProc(proc, (IEnumerable<SqlParameter>)param);
        }
    }
}
