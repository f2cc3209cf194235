/*
 * Read-only views of login state for the clock module: the network error flag, the current user
 * and the service price list. Each property is computed on every read, so values follow the
 * current login. LoginAllInfo sends a GetJsServiceItemList request each time it is accessed and
 * builds a new list.
 */
using System.Collections.Generic;
using System.Linq;
using BDA01.IServices;
using BDA01.Models;
using BN_Base.Net;

namespace BDA01.Common
{
    /// <summary>
    /// 网络状态: 最近一次请求连不上服务器
    /// </summary>
    public static class WebUtil
    {
        public static bool NetError => NetUtil.NetError;
    }

    /// <summary>
    /// 登录的用户 (Common.userInfo)
    /// </summary>
    public class EnvironmentHelper
    {
        public static EnvironmentHelper Instance { get; } = new EnvironmentHelper();

        /// <summary>
        /// Both fields are null when no user is logged in.
        /// </summary>
        public LoginUserModel LoginUser => new LoginUserModel { UserId = BN_Base.Comm.Common.userInfo?.staffId, UserTypeId = BN_Base.Comm.Common.userInfo?.workerTypes };
    }

    public class LoginUserModel
    {
        public string UserId { get; set; }
        public string UserTypeId { get; set; }
    }

    /// <summary>
    /// 登录后的资料: 服务项目的价格表 (GetJsServiceItemList)
    /// </summary>
    public class LoginHelper
    {
        public static LoginHelper Instance { get; } = new LoginHelper();

        public LoginAllInfoModel LoginAllInfo => new LoginAllInfoModel
        {
            servicePrice001 = (new IServices.BDA01Service.BDA01Service().GetJsServiceItemList(new { })?.typeList ?? new List<ItemModel>())
                .Select(i => new ServerItemModel { item_id = i.id, itemName = i.name, price = i.price, times = i.times, pic_path = i.pic_path }).ToList()
        };
    }

    public class LoginAllInfoModel
    {
        public List<ServerItemModel> servicePrice001 { get; set; }
    }
}
