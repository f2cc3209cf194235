using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Views;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BN_Base.ViewModels.JsAppoint
{
    public class JsAppointItemViewModel : BaseViewModel
    {
        public ObservableCollection<AppointItemTypeViewModel> SourceItemType { get; set; }

        public ObservableCollection<AppointItemViewModel> SourceItem { get; set; }

        public AppointItemTypeViewModel SelectType { get; set; }

        public AppointItemViewModel SelectItem { get; set; }

        public string StaffId { get; set; }

        public string ItemId { get; set; }

        public JsAppointItemView View { get; set; }

        public DelegateCommand OnClickSubmitCommand { get; set; }
        private IBNBaseService bnbaseService { get; set; }
        public JsAppointItemViewModel(JsAppointItemView v, string staffId, string itemId)
        {
            this.View = v;
            this.StaffId = staffId;
            this.ItemId = itemId;
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit, f => true);

            bnbaseService = new BNBaseService();
        }

        public void InitTypeList()
        {
            List<AppointItemTypeViewModel> appointItemTypes = new List<AppointItemTypeViewModel>();

            // 获取分类服务信息
            BNListResult<AppointItemTypeViewModel> serviceItemTypeList = bnbaseService.GetItemTypeList();
            if (serviceItemTypeList.Success && serviceItemTypeList.Codes.Contains(BASE_ERR.SUCCESS))
            {
                appointItemTypes.AddRange(serviceItemTypeList.Entity);
                appointItemTypes = appointItemTypes.OrderBy(d => d.RelationId).ToList();
            }

            SourceItemType = new ObservableCollection<AppointItemTypeViewModel>(appointItemTypes);

            this.SelectType = SourceItemType.FirstOrDefault();
        }

        public void GetJsServiceItemList(string typeId)
        {
            List<AppointItemViewModel> appointItem = new List<AppointItemViewModel>();

            BNListResult<AppointItemViewModel> jsServiceItemList = bnbaseService.GetAppointJsServiceItemList(typeId);
            if (jsServiceItemList.Success && jsServiceItemList.Codes.Contains(BASE_ERR.SUCCESS))
            {
                appointItem.AddRange(jsServiceItemList.Entity);
            }
            this.SourceItem = new ObservableCollection<AppointItemViewModel>(appointItem);
        }

        /// <summary>
        /// 获取员工服务类别
        /// </summary>
        public void GetStaffTypeList()
        {
            if (string.IsNullOrWhiteSpace(StaffId))
            {
                ShowErrMsg("无法获取员工信息");

                return;
            }

            // 获取分类服务信息
            BNListResult<AppointItemTypeViewModel> serviceItemTypeList = bnbaseService.GetItemTypeList(StaffId);
            if (serviceItemTypeList.Success && serviceItemTypeList.Codes.Contains(BASE_ERR.SUCCESS))
            {
                SourceItemType = new ObservableCollection<AppointItemTypeViewModel>(serviceItemTypeList.Entity);
            }

            this.SelectType = SourceItemType?.FirstOrDefault();
        }

        public void OnClickSubmit(object obj)
        {
            JsAppointItemView view = obj as JsAppointItemView;

            if (view == null)
            {
                this.ShowErrMsg("参数错误！");

                return;
            }

            if (string.IsNullOrWhiteSpace(StaffId))
            {
                this.ShowErrMsg("技师信息错误！");

                return;
            }

            if (SelectType == null)
            {
                this.ShowErrMsg("留钟分类信息错误！");

                return;
            }

            if (SelectItem == null)
            {
                this.ShowErrMsg("请选择点钟服务！");

                return;
            }

            string content = string.Empty;

            if (string.IsNullOrWhiteSpace(ItemId))
            {
                content = "确认添加留钟服务？";
            }
            else
            {
                content = "确认变更留钟服务？";
            }

            DialogHost dialog = view.ExistParentView<DialogHost>();
            if (dialog == null) throw new NullReferenceException("Do not find target!");

            dialog.CloseDialogCommand.Execute(null);

            if (CustomMessageDialog.ShowDialog("留钟服务", content, MessageDialogType.CONFIRM, () =>
            {
                this.View.CloseParentDialog();

                BNResult result;
                if (string.IsNullOrWhiteSpace(ItemId))
                {
                    result = bnbaseService.SubmitAppointStaff(new AppointStaff() { Id = this.StaffId, ItemId = this.SelectItem.ItemId });
                }
                else
                {
                    result = bnbaseService.SubmitAppointStaff(new AppointStaff() { Id = this.StaffId, ItemId = this.SelectItem.ItemId }, seriNo: ItemId);
                }

                if (result.Success && result.Codes.Contains(BASE_ERR.SUCCESS))
                {
                    string showText = string.Empty;
                    if (string.IsNullOrWhiteSpace(ItemId))
                    {
                        showText = "添加成功！";
                    }
                    else
                    {
                        showText = "变更成功！";
                    }

                    CustomMessageDialog.ShowDialog("留钟服务", showText);
                }
                else
                {
                    Action action = () => { this.View.OpenParentDialog(this.View); };

                    string showText = string.Empty;
                    if (string.IsNullOrWhiteSpace(ItemId))
                    {
                        showText = "添加失败！";
                    }
                    else
                    {
                        showText = "变更失败！";
                    }

                    CustomMessageDialog.ShowDialog("留钟服务", showText, callBack: action);
                }
            }, () =>
            {
                Action action = () => { this.View.OpenParentDialog(this.View); };

                CustomMessageDialog.ShowDialog("留钟服务", "已取消！", MessageDialogType.CONFIRM, callBack: action);
            }));
        }

        private void ShowErrMsg(string msg)
        {
            this.ShowMessageBox(msg);
        }
    }
}
