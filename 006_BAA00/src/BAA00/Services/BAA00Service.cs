/*
 * Implements the login-module service by posting to baa00 endpoints through NetUtil.httpRequest,
 * and adds login and version checks. Login stores the returned token on NetUtil.Token.
 * Task-returning methods wrap the blocking request in Task.Run. GetHotWords and GetTodyNotice
 * substitute an empty list for a null reply, while GetCardUids returns the reply as it is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using BAA00.IServices;
using BAA00.Models;
using BN_Base.Dto;
using BN_Base.IServices;
using BN_Base.Net;
using BNManagerProject.Models;

namespace BAA00.Services
{
    public class BAA00Service : IBAA00Service
    {
        /// <summary>
        /// 登录 (IBNBaseService.LoginMod), 之后的请求带上会话的令牌
        /// </summary>
        public AuthLoginRes Login(string userName, string password)
        {
            AuthLoginRes res = BN_Base.Ioc.Container.Instance.Resolve<IBNBaseService>().LoginMod(new { userName, password });
            // A null response sets Token to null, replacing any earlier token.
            NetUtil.Token = res?.token;
            return res;
        }

        public Task ClearAllVerCode(BAA0001_Data data)
        {
            // Task.Run moves the blocking request off the caller's thread, and its errors surface
            // when the task is awaited.
            return Task.Run(() => NetUtil.httpRequest("baa00/clearallvercode", HttpType.Post, data));
        }

        public Task SaveVerCode(BAA0001_Data data)
        {
            return Task.Run(() => NetUtil.httpRequest("baa00/savevercode", HttpType.Post, data));
        }

        public Task<bool> ResetPass(string userName, string oldPasswd, string newPasswd, string confirmPasswd)
        {
            return Task.Run(() => NetUtil.httpRequest<bool>("baa00/resetpass", HttpType.Post, new { userName, oldPasswd, newPasswd, confirmPasswd }));
        }

        public List<HotWordModel> GetHotWords()
        {
            return NetUtil.httpRequest<List<HotWordModel>>("baa00/gethotwords", HttpType.Post, null) ?? new List<HotWordModel>();
        }

        public List<NoticeModel> GetTodyNotice()
        {
            return NetUtil.httpRequest<List<NoticeModel>>("baa00/gettodynotice", HttpType.Post, null) ?? new List<NoticeModel>();
        }

        public void ExecStoreProduce(Dictionary<string, Tuple<object, DbType>> parameters, string procName)
        {
            // Only the values are sent and each DbType is dropped, so an entry "@id" → (5, Int32)
            // goes out as "@id": 5; a null dictionary throws from ToDictionary.
            NetUtil.httpRequest("baa00/execstoreproduce", HttpType.Post, new { procName, parameters = parameters.ToDictionary(p => p.Key, p => p.Value.Item1) });
        }

        public Task<int> UKisuseable()
        {
            return Task.Run(() => NetUtil.httpRequest<int>("baa00/ukisuseable", HttpType.Post, null));
        }

        /// <summary>
        /// 服务端的最新版本 (本地版本为 version)
        /// </summary>
        public VersionModel OnCheckAppVersion(string version)
        {
            return NetUtil.httpRequest<VersionModel>("baa00/oncheckappversion", HttpType.Post, new { version });
        }

        public Task<List<CardUidModel>> GetCardUids()
        {
            return Task.Run(() => NetUtil.httpRequest<List<CardUidModel>>("baa00/getcarduids", HttpType.Post, null));
        }
    }
}
