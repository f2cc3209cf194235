/*
 * Supplies the shared pieces that the item-change screens use: request paths, signing and version
 * values, the logged-in staff and store, the bill being changed, a server reply shape, and helpers
 * for sorting, comparing strings and running background work. BIllModel.Inst is one shared bill.
 * CBIllComm.GetOrderDetail reloads its items from the server and replaces the list that other code
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BEA01.Common;
using BEA01.Dto;
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BN_Base.Comm;
using BN_Utils;

namespace BEA01.ViewModels.ChangeItem
{
    /// <summary>
    /// 更换项目的请求: 签名、版本与请求的路径 (可选项目 GetStaffItemList, 更换 ChangeItem)
    /// </summary>
    public static class JLY_Parameter
    {
        /// <summary>
        /// Both are read on each access, one from config and one from this assembly's version.
        /// </summary>
        public static string 签名编码 => ConfigParam.GetValue("JLY_Pwd");
        public static string JLY_Version => typeof(JLY_Parameter).Assembly.GetName().Version.ToString();
        public const string OrderGetFoodMenuApiUrl = "bea01/getstaffitemlist";
        public const string OrderUpdateFoodInfoApiUrl = "bea01/changeitem";
    }

    /// <summary>
    /// 登录的员工与门店
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// A new StaffModel is created on each access, and its id is null when no user is logged
        /// in.
        /// </summary>
        public static StaffModel staffModel => new StaffModel { 员工ID = BN_Base.Comm.Common.userInfo?.code };
        /// <summary>
        /// restaurantId, accountBookId and fullPimaryKey all return the same store id.
        /// </summary>
        public static string restaurantId => BN_Base.Comm.Common.storeId;
        public static string accountBookId => BN_Base.Comm.Common.storeId;
        public static string fullPimaryKey => BN_Base.Comm.Common.storeId;
        public static string treePluId => ConfigParam.GetValue("ChangeItemTreeId");
    }

    public class StaffModel
    {
        public string 员工ID { get; set; }
    }

    /// <summary>
    /// 正在结账的单: 项目与下单时间, 读取它的手牌
    /// </summary>
    public class BIllModel
    {
        public static BIllModel Inst { get; set; } = new BIllModel();

        public List<OrderItemModel> 订单商品 { get; set; } = new List<OrderItemModel>();
        /// <summary>
        /// The time is stamped when the instance is created, so Inst keeps the time of type
        /// initialisation until it is replaced.
        /// </summary>
        public string 下单时间 { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string CardId { get; set; }
    }

    /// <summary>
    /// 可更换的项目
    /// </summary>
    public class ChangeItemModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public object Price { get; set; }
    }

    public enum OperationType
    {
        换菜
    }

    /// <summary>
    /// 中心服务的应答
    /// </summary>
    public class CentreServerResult<T>
    {
        public bool OperationIsSuccess { get; set; }
        public string ErrMessage { get; set; }
        public T Data { get; set; }
    }

    public static class CBEA01SaveData
    {
        /// <summary>
        /// 做法项目 (TPT): 设定 TPTFoodPLU 的项目代码; 未设定为 "Err"
        /// </summary>
        public static string SaveTPTZuoFa(IBEA01Service service)
        {
            string plu = ConfigParam.GetValue("TPTFoodPLU");
            // A null or empty setting gives the marker "Err", which callers can test for instead
            // of a code.
            return string.IsNullOrEmpty(plu) ? "Err" : plu;
        }
    }

    public static class CBIllComm
    {
        /// <summary>
        /// 重新读取该手牌的账单 (GetOrderListByCardNoOrUid) 到 BIllModel.Inst
        /// </summary>
        public static Task<bool> GetOrderDetail(IBEA01Service service, string cardId, string date)
        {
            // The server call runs on the thread pool. A BnException is logged and reported as
            // false, while other exceptions fault the returned task.
            return Task.Run(() =>
            {
                try
                {
                    OrderInfo info = service.GetOrderListByCardNoOrUid(new Dto.request.GetOrderListByCardReq { cardId = cardId });
                    // A null reply stores an empty list rather than keeping the old items.
                    BIllModel.Inst.订单商品 = info?.orderinfo ?? new List<OrderItemModel>();
                    return true;
                }
                catch (BnException ex)
                {
                    LogHelper.Error("读取账单", ex);
                    return false;
                }
            });
        }
    }

    public static class Comm
    {
        /// <summary>
        /// 按编号排序
        /// </summary>
        public static List<ItemViewModel> GetDataWithNumRank(List<ItemViewModel> items)
        {
            // Numeric ids sort by value, other ids come after them, and ties sort as strings.
            // "10", "2", "A" come out as 2, 10, A, where plain string order would put 10 first.
            return items.OrderBy(i => long.TryParse(i.ItemId, out long no) ? no : long.MaxValue).ThenBy(i => i.ItemId).ToList();
        }

        /// <summary>
        /// 忽略大小写与首尾空白的比较
        /// </summary>
        public static bool StringAgileCompare(this string a, string b)
        {
            // Two nulls compare equal, and " abc " matches "ABC".
            return string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }

    public class TaskManage
    {
        public static TaskManage Inst { get; } = new TaskManage();

        /// <summary>
        /// 后台执行, 完成后执行 callback
        /// </summary>
        public void AddPublishTask(Action task, Action callback)
        {
            // The callback runs once the task ends in any state, including when it throws, and the
            // caller is not told of a failure.
            Task.Run(task).ContinueWith(t => callback?.Invoke());
        }
    }
}
