/*
 * Handles clicks on context-menu items for several member screens. Each instance carries a label
 * in FuncName, a screen kind in funcType, and the owning object in Item, which is set by the
 * constructor. The one command dispatches first on funcType and then on the exact FuncName string.
 * Calls on Item go through dynamic binding, so the expected members are resolved only at run time;
 * a missing member raises a runtime binder exception, not a compile error. A label that matches no
 * case does nothing.
 */
using MessageBoxDlg;
using MemberCtrl.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Windows;

namespace BEA01.ViewModels.VIPCardPay
{
    public partial class MouseRightMenuViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// 功能名称
        /// </summary>
        string _FuncName;

        /// <summary>
        /// 功能类型
        /// </summary>
        int _funcType;

        /// <summary>
        /// 单击右键菜单命令
        /// </summary>
        private DelegateCommand _OnClickRightMouseMenuCommand;

        /// <summary>
        /// The menu's owner. For kinds 1 and 2 it is reached through a Value member; for kinds 3
        /// and 4 it is used directly.
        /// </summary>
        private object _Item;
        #endregion

        #region Properties

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FuncName
        {
            get { return _FuncName; }
            set { _FuncName = value; }
        }

        /// <summary>
        /// 功能类型
        /// </summary>
        public int funcType
        {
            get { return _funcType; }
            set { _funcType = value; }
        }

        /// <summary>
        /// 鼠标右键菜单点击命令
        /// </summary>
        public DelegateCommand OnClickRightMouseMenuCommand
        {
            get
            {
                return _OnClickRightMouseMenuCommand;
            }
            set
            {
                _OnClickRightMouseMenuCommand = value;
            }
        }

        /// <summary>
        /// 右键弹出菜单Item对象
        /// </summary>
        private object Item
        {
            get
            {
                return _Item;
            }
            set
            {
                _Item = value;
            }
        }
        #endregion

        #region M事件


        /// <summary>
        /// Only Item is set here. FuncName and funcType must be assigned before the command runs,
        /// because the handler compares both on every click.
        /// </summary>
        public MouseRightMenuViewModel(object viewModel)
        {
            OnClickRightMouseMenuCommand = new DelegateCommand();
            OnClickRightMouseMenuCommand.ExecuteAction = new Action<object>(OnClickRightMouseMenu);
            // Always executable, so menu items are never greyed out by this command.
            OnClickRightMouseMenuCommand.CanExecuteFunc = p => { return true; };
            Item = viewModel;
        }


        /// <summary>
        /// 单击右键菜单
        /// </summary>
        /// <param name="d"></param>
        private void OnClickRightMouseMenu(object d)
        {
            /***********************************
             * 整卡预存模式
             * ----------------------------------
             * 1:整卡预存右菜单
             * 
             *************************************/
            if (funcType == 1)
            {
                // A new MemberRechargeView is created on every click. It is filled by the chosen
                // method on the current window view model, then shown through the dock service. It
                // is created even when FuncName matches neither label, and in that case it is
                // never shown.
                MemberRechargeView tempView = new MemberRechargeView();
                // Two hops: Item.Value, then its CurrentWindowViewModel.
                dynamic _temp = ((dynamic)Item).Value.CurrentWindowViewModel;
                // Equals is called on FuncName, so for this kind a null FuncName throws
                // NullReferenceException. The switch statements below simply match no case on
                // null.
                if (this.FuncName.Equals("转储值"))
                {
                    _temp.CardRecharge(tempView);
                    Services.ServicesFactory.DockService.Show(tempView);
                }
                else if (this.FuncName.Equals("转现金积分"))
                {
                    _temp.CardAmountTransfer(tempView);
                    Services.ServicesFactory.DockService.Show(tempView);
                }
            }
            /***********************************
             * 会员查询结果界面
             * ----------------------------------
             * 1:添加多选界面
             * 2:删除多选界面
             * 3:全选
             * 4:全消
             * 5:反选
             * 6:取消
             *************************************/
            if (funcType == 2)
            {
                // For this kind Item.Value is the view model holding the member search results.
                dynamic _temp = ((dynamic)Item).Value;
                switch (this.FuncName)
                {
                    case "添加到多选结果":
                        _temp.OnMemberToReceiveIdAdd(null);
                        break;
                    case "删除选择会员":
                        _temp.OnMemberToReceiveIdDelete(null);
                        break;
                    case "全选":
                        // The three selection cases walk SourceMemberSearch and set each entry's
                        // Value.SelectedState. 全选 sets all to true and 全消 sets all to false. 反选
                        // flips each one, e.g. true,false,true becomes false,true,false.
                        foreach (var item in _temp.SourceMemberSearch)
                        {
                            item.Value.SelectedState = true;
                        }
                        break;
                    case "全消":
                        foreach (var item in _temp.SourceMemberSearch)
                        {
                            item.Value.SelectedState = false;
                        }
                        break;
                    case "反选":
                        foreach (var item in _temp.SourceMemberSearch)
                        {
                            item.Value.SelectedState = !item.Value.SelectedState;
                        }
                        break;
                    // 取消 ends the dispatch without changing anything.
                    case "取消":
                        break;
                }
            }
            /***********************************
             * 会员查询界面
             * ----------------------------------
             * 1:添加新会员
             * 2:获取会员信息
             * 3:会员卡明细
             * 4:会员帐户明细
             * 5:会员交易明细
             * 6:联系人明细
             *************************************/
            else if (funcType == 3)
            {
                bool IsOpenWindow = false;
                // Here Item itself is the search view model, with no Value wrapper. The detail
                // requests go through its CurrentViewModel.
                dynamic _temp = Item;
                switch (this.FuncName)
                {
                    case "添加新会员":
                        // The Hashtable is cast to object before the dynamic call, so run-time
                        // binding picks the overload as if the argument's type were object.
                        _temp.MemberIdGoDard((object)(new System.Collections.Hashtable { { "SearchCode", "" } }));
                        break;
                    case "获取会员信息":
                        _temp.BtnSearchClickEvent(null);
                        break;
                    case "会员卡明细":
                        // Each detail method reports through an out argument, which the dynamic
                        // call passes by reference into IsOpenWindow.
                        _temp.CurrentViewModel.GetCardDetails(out IsOpenWindow);
                        break;
                    case "会员帐户明细":
                        _temp.CurrentViewModel.GetMemberAccountDetails(out IsOpenWindow);
                        break;
                    case "会员交易明细":
                        _temp.CurrentViewModel.GetMemberTradeDetails(out IsOpenWindow);
                        break;
                    case "联系人明细":
                        _temp.CurrentViewModel.GetMemberContactDetails(out IsOpenWindow);
                        break;
                }
            }
            /***********************************
             * 会员详情界面
             * ----------------------------------
             * 1:新增会员联系人
             * 2:插入会员联系人
             * 3:添加会员联系人信息
             * 4:删除会员联系人
             * 5:预约生日
             * 6:清空预约生日
             * 7:构建关系
             *************************************/
            else if (funcType == 4)
            {
                // Both locals refer to the same Item. Only 构建关系 goes through its CurrentViewModel;
                // every other case calls Item directly.
                dynamic _temp = Item;
                dynamic _temp1 = Item;
                switch (this.FuncName)
                {
                    case "新增会员联系人":
                        _temp.BtnContactNewClick(null);
                        break;
                    case "插入会员联系人":
                        _temp.BtnContactInsertClick(null);
                        break;
                    case "添加会员联系人信息":
                        _temp.BtnContactAppendClick(null);
                        break;
                    case "删除会员联系人":
                        _temp.BtnContactRemoveClick(null);
                        break;
                    case "预约生日":
                        _temp1.BtnBirthdayClick(null);
                        break;
                    case "清空预约生日":
                        _temp1.BtnBirthdayClearClick(null);
                        break;
                    case "构建关系":
                        _temp1.CurrentViewModel.BtnRelationShipClick(null);
                        break;
                }
            }
        }

        #endregion
    }

}
