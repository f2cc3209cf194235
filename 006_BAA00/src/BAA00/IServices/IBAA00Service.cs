/*
 * Contract for the login module's server calls: verification codes, password reset, hot words,
 * today's notices, running a named stored procedure, UKisuseable and card UID lists. Five calls
 * return tasks, and three run synchronously.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using BAA00.Models;
using BNManagerProject.Models;

namespace BAA00.IServices
{
    /// <summary>
    /// 登录模块 (/baa00) 的服务: 授权码, 密码, 公告, 热词, 版本
    /// </summary>
    public interface IBAA00Service
    {
        Task ClearAllVerCode(BAA0001_Data data);

        Task SaveVerCode(BAA0001_Data data);

        Task<bool> ResetPass(string userName, string oldPasswd, string newPasswd, string confirmPasswd);

        List<HotWordModel> GetHotWords();

        List<NoticeModel> GetTodyNotice();

        void ExecStoreProduce(Dictionary<string, Tuple<object, DbType>> parameters, string procName);

        Task<int> UKisuseable();

        Task<List<CardUidModel>> GetCardUids();
    }
}
