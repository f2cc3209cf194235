/*
 * Exposes the row's item id and type id from its ServerItemModel, or null without a model.
 * ConvertTo builds a new row that shares the same model and copies the type name.
 */
namespace BDA01.ViewModels.StaffOperator
{
    /// <summary>
    /// 项目行的 ID 与类型 (等候的单改项目)
    /// </summary>
    public partial class ItemViewModel
    {
        public string Id => model?.item_id;

        public string ItemTypeId => model?.typeId;

        public string ItemTypeName { get; set; }

        public static ItemViewModel ConvertTo(ItemViewModel item)
        {
            return new ItemViewModel(null, item.model) { ItemTypeName = item.ItemTypeName };
        }
    }
}
