using System;
using System.Reflection;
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
            AddPart(Modules.Module01, "手牌管理", () => new DRAROTRA.Views.HandCardView());
            AddPart(Modules.Module02, "房态", () => new BBA01.Views.BBA01MainView());
            AddPart(Modules.Module03, "消费", () => new BCA01.Views.BCA01MainView());
            AddPart(Modules.Module06, "结账", () => new BEA01.Views.BEA01MainView());
            AddPart(Modules.Module04, "排钟", () => new BDA01.Views.BDA01MainView());
            AddPart("/member", "会员", () => new MemberCtrl.Views.MemberView());
            AddPart("/tquene", "排队评价", () => new T_Quene.Views.TQueneView());
            AddPart("/foodctrl", "出品", () => new FoodCtrl.Views.FoodMainView());
            AddPart("/tbuffet", "员工餐", () => new T_BuffetCtrl.Views.StaffPanel());
            AddPart("/takeout", "速点服务", () => new TakeOutCtrl.Views.TakeoutMainView());
            AddPart(Modules.Bnsystem, "系统设置", () => new SystemConfigure.Views.SystemConfigView());
        }

        /// <summary>
        /// 加入部分的入口: 键为模块路由 (BN_Base.Comm.Modules), 设置中该键为 N 时不显示
        /// </summary>
        void AddPart(Modules module, string title, Func<object> view)
        {
            AddPart(typeof(Modules).GetField(module.ToString()).GetCustomAttribute<ValueAttribute>().Value, title, view);
        }

        /// <summary>
        /// 加入部分的入口: 键为路由 (无模块路由的部分用其名, 如 "/foodctrl")
        /// </summary>
        void AddPart(string route, string title, Func<object> view)
        {
            if (GetConfigValue(route, "Y") == "N")
                return;
            try
            {
                SourceCollection.Add(new ToolBarViewModel()
                {
                    IsSelected = false,
                    Title = title,
                    Location = route,
                    IconCls = "\ue604",
                    Content = view()
                });
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Error("加载[" + title + "]出错", ex);
            }
        }
    }
}
