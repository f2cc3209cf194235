/*
 * Builds the main menu from the program's parts. InitPartToolBars registers the entries in display
 * order. AddPart skips an entry whose route setting is "N" and otherwise stores a view factory
 * without calling it. AddWindow is AddPart with the dialog flag set. CreateView runs a factory
 * later, when OnChaged needs the view, and turns constructor failures into a logged null.
 */
using System;
using System.Reflection;
using System.Windows;
using BN_Base.Comm;
using BN_Utils;

namespace BNManagerProject.ViewModel
{
    /// <summary>
    /// 各部分的入口视图加入菜单
    /// </summary>
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// 一行一个部分: AddPart(路由, 菜单名称, () => new 入口视图());
        /// </summary>
        void InitPartToolBars()
        {
            // The order of these calls is the menu order. Modules members are turned into route
            // strings through their ValueAttribute.
            AddPart(Modules.Module01, "手牌管理", () => new DRAROTRA.Views.HandCardView());
            AddPart(Modules.Module02, "房态", () => new BBA01.Views.BBA01MainView());
            AddPart(Modules.Module03, "消费", () => new BCA01.Views.BCA01MainView());
            AddPart(Modules.Module06, "结账", () => new BEA01.Views.BEA01MainView());
            AddPart(Modules.Module04, "排钟", () => new BDA01.Views.BDA01MainView());
            // Parts with no Modules member use a literal route, which is also their setting key.
            AddPart("/member", "会员", () => new MemberCtrl.Views.MemberView());
            AddPart("/tquene", "排队评价", () => new T_Quene.Views.TQueneView());
            AddPart("/foodctrl", "出品", () => new FoodCtrl.Views.FoodMainView());
            AddPart("/tbuffet", "员工餐", () => new T_BuffetCtrl.Views.StaffPanel());
            AddPart("/takeout", "速点服务", () => new TakeOutCtrl.Views.TakeoutMainView());
            AddPart(Modules.Bnsystem, "系统设置", () => new SystemConfigure.Views.SystemConfigView());
            // Window entries open as dialogs; only the sync screen entry passes true and opens
            // modeless.
            AddWindow("/jsappoint", "精舍预约", () => new BN_Base.Views.JsAppointView());
            AddWindow("/jsassign", "管家指派", () => new BN_Base.Views.JsAssignView(2));
            AddWindow("/syncdisplay", "同步屏", () => new BN_Base.Views.SyncDisplayView(), true);
            AddWindow("/sellout", "估清", () => new BN_Base.Views.SellOutView());
            AddWindow("/kfcredit", "挂账列表", () => new BN_Base.Views.KfCreditListView(null));
            AddWindow("/kfcancel", "撤单列表", () => new BN_Base.Views.KfCancelList(null));
            AddWindow("/lockeranddoor", "柜门状态", () => new BN_Base.Views.LockerAndDoorView());
            AddWindow("/transferlist", "转账记录", () => new BN_Base.Views.TransferListView());
            AddWindow("/todaysum", "今日汇总", () => new BN_Base.Views.TodaySumView());
        }

        /// <summary>
        /// 加入部分的入口: 键为模块路由 (BN_Base.Comm.Modules), 设置中该键为 N 时不显示
        /// </summary>
        void AddPart(Modules module, string title, Func<object> view)
        {
            // Reads the ValueAttribute from the enum field with the same name, so each Modules
            // member passed here must carry that attribute; otherwise this line throws.
            AddPart(typeof(Modules).GetField(module.ToString()).GetCustomAttribute<ValueAttribute>().Value, title, view);
        }

        /// <summary>
        /// 加入部分的入口: 键为路由 (无模块路由的部分用其名, 如 "/foodctrl"); 视图在首次选中时创建
        /// </summary>
        void AddPart(string route, string title, Func<object> view, bool isDialog = false, bool modeless = false)
        {
            // A missing key defaults to "Y" and the entry is shown; only an exact "N" hides it, so
            // "n" is still shown.
            if (GetConfigValue(route, "Y") == "N")
                return;
            // Only the factory is stored; no view is constructed while the menu is built.
            SourceCollection.Add(new ToolBarViewModel()
            {
                IsSelected = false,
                Title = title,
                Location = route,
                IconCls = "\ue604",
                View = view,
                IsDialog = isDialog,
                IsModeless = modeless
            });
        }

        /// <summary>
        /// 加入窗口的入口: 选中时新建窗口, 以主界面的对话框打开 (modeless 时与主界面并存); 设置中该键为 N 时不显示
        /// </summary>
        void AddWindow(string route, string title, Func<Window> window, bool modeless = false)
        {
            // A Func<Window> is accepted as a Func<object> through delegate covariance.
            AddPart(route, title, window, true, modeless);
        }

        /// <summary>
        /// 创建入口的视图; 出错时记日志, 返回 null
        /// </summary>
        object CreateView(ToolBarViewModel item)
        {
            // Any exception from a view constructor is logged with the entry title and gives null,
            // which the callers treat as having nothing to show.
            try
            {
                return item.View();
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Error("加载[" + item.Title + "]出错", ex);
                return null;
            }
        }
    }
}
