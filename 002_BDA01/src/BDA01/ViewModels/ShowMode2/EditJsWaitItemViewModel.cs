/*
 * Lets the user change the service item of a waiting order. Item types are loaded into JsItemType
 * and shown through SourceItemType. The chosen type's items are copied from JsItem into
 * SourceItem. GetJsServiceItemTypeList starts this flow and ends by calling GetJsServiceItemList,
 * which preselects the waiting order's current item. After a successful submit, an OnInTimeMessage
 * asks the assignment screen to refresh and the view is closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using BDA01.Common;
using BDA01.IServices;
using BDA01.Messages;
using BDA01.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.ViewModels.JsAssign;
// 项目行: 选择项目窗口的项目 (ServerItemModel)
using ItemViewModel = BDA01.ViewModels.StaffOperator.ItemViewModel;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 人员编辑页面
    /// </summary>
    public partial class EditJsWaitItemViewModel : BaseViewModel
    {
        private ObservableCollection<ItemTypeViewModel> _sourceItemType;
        private ObservableCollection<ItemViewModel> _sourceItem;
        private ItemTypeViewModel _selectItemType;
        private ItemViewModel _selectItem;
        private DelegateCommand _onClickSubmitCommand;
        /// <summary>
        /// The constructor does not set this, so it must be assigned before OnClickSubmit runs,
        /// because the submit calls it directly.
        /// </summary>
        private IBDA01Service _bda01Service;
        private EditJsWaitItemView _view;

        public ObservableCollection<ItemTypeViewModel> SourceItemType
        {
            get => _sourceItemType;
            set => _sourceItemType = value;
        }

        public ObservableCollection<ItemViewModel> SourceItem
        {
            get => _sourceItem;
            set => _sourceItem = value;
        }

        public ItemTypeViewModel SelectItemType
        {
            get => _selectItemType;
            set => _selectItemType = value;
        }

        public ItemViewModel SelectItem
        {
            get => _selectItem;
            set => _selectItem = value;
        }

        public DelegateCommand OnClickSubmitCommand
        {
            get => _onClickSubmitCommand;
            set => _onClickSubmitCommand = value;
        }

        public IBDA01Service bda01Service
        {
            get => _bda01Service;
            set => _bda01Service = value;
        }

        public EditJsWaitItemView view
        {
            get => _view;
            set => _view = value;
        }


        /// <summary>
        /// Only wires the submit command; the lists stay null until GetJsServiceItemTypeList is
        /// called.
        /// </summary>
        public EditJsWaitItemViewModel(EditJsWaitItemView view)
        {
            this.view = view;
            CommandInit();
        }

        /// <summary>
        /// 获取服务类别
        /// </summary>
        public void GetJsServiceItemTypeList()
        {
            //设置当前服务项目类型
            SelectItemType = new ItemTypeViewModel();
            // The type list is cleared before loading, so a failed load leaves SourceItemType null
            // and SelectItemType an empty placeholder.
            SourceItemType = null;
            List<ItemTypeViewModel> typeJsonArrary = ItemTypes();
            if (typeJsonArrary == null)
            {
                // When the type list is null, this falls back to GetStaffTypeList, which asks
                // ItemTypes once more and stops if the list is still null.
                GetStaffTypeList();
                return;
            }


            // JsItemType is refilled in place, so the same collection becomes SourceItemType. The
            // type with Id "1" is then preselected, or the first type if there is none.
            JsItemType.Clear();
            foreach (ItemTypeViewModel json in typeJsonArrary)
            {
                JsItemType.Add(json);
            }

            //设置服务项目类型列表
            SourceItemType = JsItemType;
            //默认选择当前菜单
            SelectItemType = SourceItemType.FirstOrDefault(a => a.Id == "1") ?? SourceItemType.FirstOrDefault();
            //获取当前当前项目类型的列表
            GetJsServiceItemList(SelectItemType.Id);
        }

        /// <summary>
        /// 获取服务项目列表
        /// </summary>
        /// <param name="typeId">类型ID</param>
        public void GetJsServiceItemList(string typeId)
        {
            //设置服务项目列表
            List<ItemViewModel> itemJsonArrary = Items(typeId);
            if (itemJsonArrary == null)
            {
                return;
            }

            // JsItem is rebuilt from the fetched list before type names are attached and before
            // filtering.
            JsItem.Clear();
            foreach (var json in itemJsonArrary)
            {
                JsItem.Add(json);
            }

            //设置服务项目的类型、如果类型没有，则显示未知
            foreach (var value in JsItem)
            {
                //获取当前类型
                ItemTypeViewModel matchResult = JsItemType
                    .FirstOrDefault(
                        a => Convert.ToInt32(a.Id) == Convert.ToInt32(value.ItemTypeId));
                // Ids are compared as integers, so a type Id "01" matches an item type Id "1". An
                // item whose type is missing from JsItemType is shown with the name 未知.
                if (matchResult != null)
                {
                    value.ItemTypeName = matchResult.Name;
                }
                else
                {
                    value.ItemTypeName = "未知";
                }
            }

            //获取当前类型下的服务项目
            List<ItemViewModel> result;
            // A typeId of "-1" keeps every item. Any other value keeps only items whose ItemTypeId
            // equals it as an exact string.
            if (typeId == "-1")
            {
                //如果类型是全部，则默认给全部
                result = JsItem.ToList();
            }
            else
            {
                //如果是别的菜单，则获取对应菜单的值
                result = JsItem.Where(a => a.ItemTypeId == typeId)
                    .ToList();
            }


            //给界面ui添加界面
            SourceItem = new ObservableCollection<ItemViewModel>();
            // SourceItem is a new collection on each call, and every item passes through
            // ItemViewModel.ConvertTo. Afterwards the waiting order's item is preselected by Id,
            // falling back to the first item, or null when the list is empty.
            for (var i = 0; i < result.Count; i++)
            {
                SourceItem.Add(ItemViewModel.ConvertTo(result[i]));
            }

            //默认选择第0个
            SelectItem = SourceItem.FirstOrDefault(a => a.Id == waitingModel?.itemId) ?? SourceItem.FirstOrDefault();
        }

        /// <summary>
        /// Runs from OnClickSubmitCommand. It returns with the window still open when no item is
        /// selected or when the service throws a BnException.
        /// </summary>
        public void OnClickSubmit(object obj)
        {
            //设置当前所处位置
            string CurLocation = "点钟";
            BN_Utils.LogHelper.WriteLog($"提交点钟信息:{CurLocation} 等候的单 {waitingModel?.orderId}");
            if (string.IsNullOrEmpty(SelectItem?.Id) == true)
            {
                Util.ShowMessage("服务项目必须选择才能进行提交");
                return;
            }

            //提交服务项目 (等候的单改项目)
            try
            {
                // Only BnException is caught here; any other exception from EditJsWaiting leaves
                // this handler.
                bda01Service.EditJsWaiting(new { orderId = waitingModel?.orderId, itemId = SelectItem.Id, itemName = SelectItem.ItemName });
            }
            catch (BnException ex)
            {
                Util.ShowMessage(ex.Message);
                return;
            }
            // The refresh message and the window close are queued on the current thread's
            // dispatcher, so they run after this handler returns.
            BN_Utils.LogHelper.WriteLog($"提交点钟信息:项目改为{SelectItem.ItemName}");
            //跳转界面
            Dispatcher.CurrentDispatcher.InvokeAsync((() =>
            {
                //通讯、让排钟界面开始刷新
                MessengerInstance.Send(new OnInTimeMessage { Action = "EditJsWaitItem" });
                //关闭窗口
                view.OnCloseWindow();
            }));
        }

        /// <summary>
        /// Repeats the type loading of GetJsServiceItemTypeList, but returns without retrying when
        /// ItemTypes gives null, which ends the fallback.
        /// </summary>
        public void GetStaffTypeList()
        {
            //设置当前服务项目类型
            SelectItemType = new ItemTypeViewModel();
            SourceItemType = null;
            List<ItemTypeViewModel> typeJsonArrary = ItemTypes();
            if (typeJsonArrary == null)
            {
                return;
            }

            JsItemType.Clear();
            foreach (ItemTypeViewModel json in typeJsonArrary)
            {
                JsItemType.Add(json);
            }

            //设置服务项目类型列表
            SourceItemType = JsItemType;
            //默认选择当前菜单
            SelectItemType = SourceItemType.FirstOrDefault(a => a.Id == "1") ?? SourceItemType.FirstOrDefault();
            //获取当前当前项目类型的列表
            GetJsServiceItemList(SelectItemType.Id);
        }


        /// <summary>
        /// Called from the constructor, so OnClickSubmitCommand is non-null from construction on.
        /// </summary>
        private void CommandInit()
        {
            OnClickSubmitCommand = new DelegateCommand();
            OnClickSubmitCommand.ExecuteAction = new Action<object>(OnClickSubmit);
        }
    }
}
