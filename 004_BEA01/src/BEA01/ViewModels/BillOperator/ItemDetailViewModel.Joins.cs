/*
 * Adds the members that the checkout screen and the item right-click menu read from an item. These
 * are shortcuts over the order item, a parsed order time, menu state and the debosure toggle. A
 * static class reads per-item switches from appSettings, and another adds permission entries to a
 * right-click menu list, skipping absent values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Windows.Controls;
using BEA01.Models.BillOperatorModel;

namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 结账界面与右键菜单读取的单项成员
    /// </summary>
    public partial class ItemDetailViewModel
    {
        public OrderItemModel OrderItem => this.orderItemModel;
        /// <summary>
        /// Both read is_pack_ticket, and IsMeal is true for any positive value.
        /// </summary>
        public int ECombon => this.orderItemModel.is_pack_ticket;
        public double DiscAmt => this.orderItemModel.discAmount;
        public bool IsMeal => this.orderItemModel.is_pack_ticket > 0;

        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime OrderTime
        {
            get
            {
                DateTime time;
                // A null or unparsable createtime gives DateTime.MinValue, which sorts before any
                // real time.
                return DateTime.TryParse(this.orderItemModel.createtime, out time) ? time : DateTime.MinValue;
            }
        }

        /// <summary>
        /// 优惠类型 (锁定优惠的项目代码)
        /// </summary>
        public string CheckboxId { get; set; }

        /// <summary>
        /// 项目大类代码
        /// </summary>
        public string MenuitemFirstCataCode { get; set; }

        /// <summary>
        /// 右键菜单所在的层 (0 账单)
        /// </summary>
        public int HierarchicalSwitch { get; set; }

        /// <summary>
        /// 转储/核销: 0 转储, 1 核销
        /// </summary>
        public int debosureType { get; set; }

        /// <summary>
        /// 使用主单的数据
        /// </summary>
        public bool isParentData { get; set; }

        /// <summary>
        /// 主单 (本单项所在的手牌账单)
        /// </summary>
        public HandCardBillDetaiViewModel billMainModel => this.handViewModel;

        /// <summary>
        /// 所在的结账界面
        /// </summary>
        public ItemDetailViewModel parentViewModel => this;
        /// <summary>
        /// This is null when no checkout view model is attached.
        /// </summary>
        public System.Windows.FrameworkElement _billOperator => this.viewModel?.operatorView;

        public void ResetCardType()
        {
            this.CheckboxId = null;
        }

        public void mouseRightSetOOperator(Button button)
        {
            this.HierarchicalSwitch = 0;
        }

        public void mouseRightSwitchDebosure()
        {
            // The target is the opposite of the current type, and debosureType changes only when
            // switchDebosure accepts it, which happens whenever an order item is present. Starting
            // from 0, it asks for 1 and then becomes 1.
            if (this.switchDebosure(this.debosureType == 1 ? 0 : 1))
            {
                this.debosureType = this.debosureType == 1 ? 0 : 1;
                // The auto-property raises no change notification itself, so the binding is
                // refreshed here.
                this.ResetDebosureSwitch();
            }
        }

        public bool switchDebosure(int type)
        {
            return this.orderItemModel != null;
        }

        public void ResetDebosureSwitch()
        {
            OnPropertyChanged("debosureType");
        }

        public void resetMainBillInfo()
        {
            // Right-click menu 7 calls this. It does nothing when there is no checkout view model.
            this.viewModel?.SelectDiscFunc();
        }
    }

    /// <summary>
    /// 单项的设定 (App.config appSettings, 值为 Y 时开启)
    /// </summary>
    public static class SqlCommOpClass
    {
        /// <summary>
        /// 是否提示有卡未消耗
        /// </summary>
        public static bool IsEnbleTpTip()
        {
            // Only the exact, case-sensitive value Y enables it; a missing key gives false.
            return ConfigurationManager.AppSettings["BEA01_TpTip"] == "Y";
        }

        /// <summary>
        /// 是否按订单项的设定隐藏项目
        /// </summary>
        public static bool IsEnableShowOrHideOrderItemModel => ConfigurationManager.AppSettings["BEA01_HideOrderItem"] == "Y";

        /// <summary>
        /// 该项目能否点选 (设定 BEA01_LockedItems 中列出的项目不能)
        /// </summary>
        public static bool IsEnableOrderTpItem(string itemCode)
        {
            string locked = ConfigurationManager.AppSettings["BEA01_LockedItems"] ?? string.Empty;
            // An empty code is always allowed. Entries are split on commas without trimming, so
            // with "A01,B02" the code B02 is locked, but a listed " B02" would not match B02.
            return string.IsNullOrEmpty(itemCode) || Array.IndexOf(locked.Split(','), itemCode) < 0;
        }
    }

    /// <summary>
    /// 单项右键菜单的权限项
    /// </summary>
    public static class BillOperatorMouseRightClickModelBll
    {
        /// <summary>
        /// 有该权限时加入菜单
        /// </summary>
        public static void AddMouseRightClickModelList(string key, string funcName, object value, ObservableCollection<MouseRightClickViewModel> list)
        {
            // Missing, null or database-null permission values add nothing. Duplicates are not
            // checked, so the same key can be added twice.
            if (list == null || value == null || value is DBNull)
            {
                return;
            }
            list.Add(new MouseRightClickViewModel() { Key = key, Value = value, FuncName = funcName });
        }
    }
}
