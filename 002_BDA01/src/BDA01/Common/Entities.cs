/*
 * Holds the rounds change request, the session lookup and the service container setup for the
 * clock module. ChangeRoundsEntity.ToJson writes the JSON that the ChangeRounds extension parses,
 * where RunId is read by its property name. csUtils registers IBDA01Service in a static
 * constructor, and C# runs that before IocContainer is first read.
 */
using BN_Base.Ioc;
using BN_Base.Net;
using BDA01.IServices;
using Newtonsoft.Json;

namespace BDA01
{
    /// <summary>
    /// 改牌数的请求: RunId 牌数, StaffId 钟工
    /// </summary>
    public class ChangeRoundsEntity
    {
        public uint RunId { get; set; }
        public string StaffId { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>
    /// 登录的会话 (NetUtil.Token)
    /// </summary>
    public static class EntityHelper
    {
        public static UserProfile GetUserProfile()
        {
            // The token is read again on every call, so a new login is picked up.
            return new UserProfile { SessionId = NetUtil.Token };
        }

        public class UserProfile
        {
            public string SessionId { get; set; }
        }
    }

    /// <summary>
    /// 服务容器 (BN_Base.Ioc.Container), 其中登记了 IBDA01Service
    /// </summary>
    public static class csUtils
    {
        static csUtils()
        {
            // The registration is made only when csUtils is first touched; code that goes to
            // Container.Instance directly before that finds no IBDA01Service.
            Container.Instance.Register<IBDA01Service>(() => new IServices.BDA01Service.BDA01Service());
        }

        public static Container IocContainer
        {
            get { return Container.Instance; }
        }
    }
}
