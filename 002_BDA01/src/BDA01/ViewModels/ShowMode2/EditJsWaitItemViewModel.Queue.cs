/*
 * Loads item types and items so a waiting order's service item can be changed, turning service
 * results into view-model rows. Each lookup returns null instead of an empty list when
 * bda01Service, the result or its typeList is null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BDA01.Models;
using BN_Base.ViewModels.JsAssign;
using ItemViewModel = BDA01.ViewModels.StaffOperator.ItemViewModel;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 等候的单改项目: 项目类型与项目来自服务 (GetJsServiceItemTypeList / GetJsServiceItemList)
    /// </summary>
    public partial class EditJsWaitItemViewModel
    {
        /// <summary>
        /// 要改项目的等候的单
        /// </summary>
        public JSOnWaitingModel waitingModel { get; set; }

        private ObservableCollection<ItemTypeViewModel> JsItemType { get; } = new ObservableCollection<ItemTypeViewModel>();

        private ObservableCollection<ItemViewModel> JsItem { get; } = new ObservableCollection<ItemViewModel>();

        private List<ItemTypeViewModel> ItemTypes()
        {
            return bda01Service?.GetJsServiceItemTypeList()?.typeList?.Select(t => new ItemTypeViewModel { Id = t.id, Name = t.name }).ToList();
        }

        private List<ItemViewModel> Items(string typeId)
        {
            // Each row wraps a new ServerItemModel stamped with the requested typeId. ItemTypeId
            // is read from model.typeId, so every returned row reports that type.
            return bda01Service?.GetJsServiceItemList(new { typeId })?.typeList?.Select(i => new ItemViewModel(null, new ServerItemModel { item_id = i.id, itemName = i.name, price = i.price, times = i.times, typeId = typeId, pic_path = i.pic_path })).ToList();
        }
    }
}
