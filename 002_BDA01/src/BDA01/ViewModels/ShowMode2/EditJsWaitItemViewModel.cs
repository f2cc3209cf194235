using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using BDA01.IServices;
using BDA01.Views;
using BN_Base;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.ViewModels.JsAssign;
using BN_Utils.Consts.Enums;
using BN_Utils.Exceptions.BusinessExceptions;
using BN_Utils.Handlers.Push;
using Newtonsoft.Json;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 人员编辑页面
    /// </summary>
    public class EditJsWaitItemViewModel : BaseViewModel
    {
        private ObservableCollection<ItemTypeViewModel> _sourceItemType;
        private ObservableCollection<ItemViewModel> _sourceItem;
        private ItemTypeViewModel _selectItemType;
        private ItemViewModel _selectItem;
        private DelegateCommand _onClickSubmitCommand;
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
            SourceItemType = null;
            if (!File.Exists(FilesAddress.ItemTypePath))
            {
                GetStaffTypeList();
                return;
            }


            JsItemType.Clear();
            List<ItemTypeViewModel> typeJsonArrary =
                AssemblyHelper.JsonToObject<List<ItemTypeViewModel>>(
                    File.ReadAllText(FilesAddress.ItemTypePath));
            foreach (ItemTypeViewModel json in typeJsonArrary)
            {
                JsItemType.Add(json);
            }

            //设置服务项目类型列表
            SourceItemType = JsItemType;
            //默认选择当前菜单
            SelectItemType = SourceItemType.FirstOrDefault(a => a.Id == "1");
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
            if (!File.Exists(FilesAddress.ItemPath))
            {
                return;
            }

            JsItem.Clear();
            List<ItemViewModel> itemJsonArrary = AssemblyHelper.ReadDataListFromCache<ItemViewModel>(FilesAddress.ItemPath);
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
            for (var i = 0; i < result.Count; i++)
            {
                SourceItem.Add(ItemViewModel.ConvertTo(result[i]));
            }

            //默认选择第0个
            SelectItem = SourceItem.FirstOrDefault(a => a.Id == SourceItem[0].Id);
        }

        public void OnClickSubmit(object obj)
        {
            //设置当前所处位置
            string CurLocation = "点钟";
            App.SysLog.WriteLogStr($"提交点钟信息:开始签到", false, ConsoleColor.White);
            string CurLocationIp = string.Empty;
            if (AppConfig.SelectThreeHardwareVersion == "1")
            {
                CurLocationIp = BN_Main_Frame.ThreeHardWareFrame?.GetRoomNameByIp() ?? string.Empty;//Ip地址
                CurLocation = CurLocation + "-" + CurLocationIp;
            }

            App.SysLog.WriteLogStr($"提交点钟信息:开始签到,获取当前所处位置:IP地址是{CurLocationIp},所处位置是{CurLocation}",
                false, ConsoleColor.White);
            bool isSignInResult = bda01Service?.MobileWorkSignIn(AppConfig.StaffId,
                CurLocation, AppConfig.DeviceId, AppConfig.MsgId) ?? false;
            if (isSignInResult)
            {
                PushEvents.Local.WriteMessage(new MessageInfo { eventType = EventEnum._2FeedBackSignIn, result = "" });
            }


            App.SysLog.WriteLogStr($"提交点钟信息:开始签到,服务器回复:{isSignInResult}", false, ConsoleColor.White);
            if (string.IsNullOrEmpty(SelectItem?.Id) == true)
            {
                throw new BusinessException("服务项目必须选择才能进行提交");
            }

            //获取上门时间
            //获取服务点钟的ID
            App.SysLog.WriteLogStr($"提交点钟信息:上门时间是{AppConfig.CurGetPushInServerTime}",
                false, ConsoleColor.White);
            int DaJiangItemId = bda01Service?.GetDaJiangItemId() ?? 0;
            App.SysLog.WriteLogStr($"提交点钟信息:大姜项目的Id是{DaJiangItemId}",
                false, ConsoleColor.White);
            //提交服务类型
            var submitResult = BdaHelper.SubmitJsItemWithOutPush2(AppConfig.CurGetPushInServerTime,
                AppConfig.RoomInfo.RoomNo, AppConfig.TechInfo.StaffNo, 
                SelectItem.ItemName,
                AppConfig.TechInfo.StaffId,
                CurLocation, AppConfig.MsgId);
            App.SysLog.WriteLogStr($"提交点钟信息:开始提交到聚合服务器:请求结果{submitResult}", false, ConsoleColor.White);
            //跳转界面
            Dispatcher.CurrentDispatcher.InvokeAsync((() =>
            {
                //通讯、让排钟界面开始刷新
                PushEvents.Local.WriteMessage(new MessageInfo
                {
                    result = BdaHelper.ConvertToSubmitJson(AppConfig.CurGetPushInServerTime,
                        AppConfig.RoomInfo.RoomNo, AppConfig.TechInfo.StaffNo, SelectItem.ItemName,
                        submitResult, AppConfig.TechInfo.StaffId, CurLocation).ConvertToBDAModel(),
                    eventType = EventEnum._2FeedBackShowMode2SubmitCommand
                });
                //跳转界面
                NavigationHelper.Instance().NavigateByKey(PageKeyEnum.ShowMode2CanDoWithNoInTag,
                    null);
            }));
        }

        public void GetStaffTypeList()
        {
            //设置当前服务项目类型
            SelectItemType = new ItemTypeViewModel();
            SourceItemType = null;
            if (!File.Exists(FilesAddress.ItemTypePath))
            {
                return;
            }

            JsItemType.Clear();
            List<ItemTypeViewModel> typeJsonArrary =
                AssemblyHelper.JsonToObject<List<ItemTypeViewModel>>(
                    File.ReadAllText(FilesAddress.ItemTypePath));
            foreach (ItemTypeViewModel json in typeJsonArrary)
            {
                JsItemType.Add(json);
            }

            //设置服务项目类型列表
            SourceItemType = JsItemType;
            //默认选择当前菜单
            SelectItemType = SourceItemType.FirstOrDefault(a => a.Id == "1");
            //获取当前当前项目类型的列表
            GetJsServiceItemList(SelectItemType.Id);
        }


        private void CommandInit()
        {
            OnClickSubmitCommand = new DelegateCommand();
            OnClickSubmitCommand.ExecuteAction = new Action<object>(OnClickSubmit);
        }
    }
}
