/*
 * A dialog view model for assigning a service item to a staff member, either as a new assignment
 * or as a change to an existing one. The constructor loads the categories: all of them when no
 * staff id is given, otherwise only that staff member's. It selects the first category and then
 * fills the item list for it. Submitting checks the staff, category and item selection and asks
 * for confirmation. It then calls AssignOrder and closes the view on success, or shows the service
 * error.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Model.JsAssign;
using BN_Base.Views;
using System.Windows;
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
            // The command can always run; every input check happens inside OnClickSubmit, which
            // reports problems through message boxes.
            this.OnClickSubmitCommand = new DelegateCommand(OnClickSubmit, f => true);

            bnbaseService = new BNBaseService();

            if (string.IsNullOrWhiteSpace(staffId))
                InitTypeList();
            else
                GetStaffTypeList();
            // When no category was loaded, SelectType is null and no items are fetched, so
            // SourceItem stays null rather than empty.
            if (SelectType?.model is ItemTypeModel)
                GetJsServiceItemList(((ItemTypeModel)SelectType.model).id);
        }

        public void InitTypeList()
        {
            List<AppointItemTypeViewModel> appointItemTypes = new List<AppointItemTypeViewModel>();

            // 获取分类服务信息
            List<ItemTypeModel> serviceItemTypeList = bnbaseService.GetJsServiceItemTypeList(null)?.typeList;
            if (serviceItemTypeList != null)
            {
                // A null type list from the service yields an empty collection and a null
                // SelectType.
                appointItemTypes.AddRange(serviceItemTypeList.Select(t => new AppointItemTypeViewModel(this, t)));
            }

            SourceItemType = new ObservableCollection<AppointItemTypeViewModel>(appointItemTypes);

            this.SelectType = SourceItemType.FirstOrDefault();
        }

        public void GetJsServiceItemList(string typeId)
        {
            List<AppointItemViewModel> appointItem = new List<AppointItemViewModel>();

            // The request carries only the category id; a null response or null list gives an
            // empty, not null, SourceItem.
            List<ItemModel> jsServiceItemList = bnbaseService.GetJsServiceItemList(new { typeId })?.typeList;
            if (jsServiceItemList != null)
            {
                appointItem.AddRange(jsServiceItemList.Select(i => new AppointItemViewModel(i)));
            }
            this.SourceItem = new ObservableCollection<AppointItemViewModel>(appointItem);
            // SourceItem is a plain auto-property, so this notification is what refreshes a bound
            // list when this public method runs after the view is bound.
            RaisePropertyChanged(nameof(SourceItem));
        }

        /// <summary>
        /// 获取员工服务类别
        /// </summary>
        public void GetStaffTypeList()
        {
            // The constructor only calls this with a non-blank staff id, but the method is public
            // and guards again.
            if (string.IsNullOrWhiteSpace(StaffId))
            {
                ShowErrMsg("无法获取员工信息");

                return;
            }

            // 获取分类服务信息
            List<ItemTypeModel> serviceItemTypeList = bnbaseService.GetJsServiceItemTypeList(new { staffId = StaffId })?.typeList;
            if (serviceItemTypeList != null)
            {
                // If the service returns no list, SourceItemType keeps its previous value, which
                // is null on first use; hence the null-conditional below.
                SourceItemType = new ObservableCollection<AppointItemTypeViewModel>(serviceItemTypeList.Select(t => new AppointItemTypeViewModel(this, t)));
            }

            this.SelectType = SourceItemType?.FirstOrDefault();
        }

        public void OnClickSubmit(object obj)
        {
            // The command parameter must be the view, but it is only checked here; closing uses
            // the View property.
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

            // A blank ItemId means adding a new assignment; otherwise ItemId identifies the
            // assignment to change and is sent as seriNo.
            if (string.IsNullOrWhiteSpace(ItemId))
            {
                content = "确认添加留钟服务？";
            }
            else
            {
                content = "确认变更留钟服务？";
            }

            if (MessageBoxDlg.MessageBoxDlg.MessageBoxEx(content, "留钟服务", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                try
                {
                    // Only BnException is caught below; any other exception from the call
                    // propagates out of the command.
                    bnbaseService.AssignOrder(new { staffId = this.StaffId, itemId = (string)this.SelectItem.model.id, seriNo = ItemId });

                    string showText = string.Empty;
                    if (string.IsNullOrWhiteSpace(ItemId))
                    {
                        showText = "添加成功！";
                    }
                    else
                    {
                        showText = "变更成功！";
                    }

                    this.ShowErrMsg(showText);
                    // Setting DialogResult closes the view when it was opened with ShowDialog and
                    // reports success to the caller.
                    this.View.DialogResult = true;
                }
                catch (Comm.BnException ex)
                {
                    string showText = string.Empty;
                    if (string.IsNullOrWhiteSpace(ItemId))
                    {
                        showText = "添加失败！";
                    }
                    else
                    {
                        showText = "变更失败！";
                    }

                    this.ShowErrMsg(showText + ex.Message);
                }
            }
            else
            {
                this.ShowErrMsg("已取消！");
            }
        }

        /// <summary>
        /// Despite its name, this helper is also used for success and cancellation messages.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            MessageBoxDlg.MessageBoxDlg.Show(msg);
        }
    }
}
