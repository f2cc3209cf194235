using Newtonsoft.Json;
using System.Collections.Generic;
using TakeOutCtrl.Models;
using BEA01.Models.BillOperatorModel;

namespace TakeOutCtrl.Dto
{
    /// <summary>
    /// Gateway settle result. OpenAccount checks itemStoreNumErrors first, then
    /// itemValOutLimitList, and stops with an error if either has entries. Otherwise it keeps this
    /// object, and CreateTab prefers its orderInfos and totalInfo over the local lines and sums.
    /// Stock errors are matched to local lines by itemId.
    /// </summary>
    public class WmSettleAccountRes
    {
        /// <summary>
        /// 账单信息
        /// </summary>
        public TotalInfoModel totalInfo { get; set; }

        /// <summary>
        /// 使用的优惠列表
        /// </summary>
        public List<DiscModel> discList { get; set; }

        /// <summary>
        /// 使用的结账方式列表
        /// </summary>
        public List<PayModel> payList { get; set; }

        /// <summary>
        /// 结账产品列表
        /// </summary>
        public List<WmItemModel> orderInfos { get; set; }

        /// <summary>
        /// 库存不足的项目
        /// </summary>
        public List<ItemStoreErr> itemStoreNumErrors { get; set; }

        /// <summary>
        /// 项目超出限制的数量
        /// </summary>
        public List<ItemValOut> itemValOutLimitList { get; set; }

        /// <summary>
        /// 存在几份菜品
        /// </summary>
        public Dictionary<string, object> orderPkgInfos { get; set; }
    }

    /// <summary>
    /// 库存不足的项目
    /// </summary>
    public class ItemStoreErr
    {
        /// <summary>
        /// 项目ID
        /// </summary>
        public string itemId { get; set; }
        /// <summary>
        /// 区域ID
        /// </summary>
        public string areaId { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public double storeNum { get; set; }
    }

    /// <summary>
    /// 项目超出限制的数量
    /// </summary>
    public class ItemValOut
    {
        /// <summary>
        /// 项目ID
        /// </summary>
        public string itemId { get; set; }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string itemName { get; set; }
        /// <summary>
        /// 限制数量
        /// </summary>
        public int limitNum { get; set; }
    }
}
