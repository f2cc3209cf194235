/*
 * Adds a parameterless constructor and pass-through properties that read and write the wrapped
 * ItemTypeModel's id, name and sequence, so the view model can be created empty and edited in
 * place.
 */
using BCA01.Models;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 营业区域的一个商品分类
    /// </summary>
    public partial class ItemTypeViewModel
    {
        public ItemTypeViewModel() : this(null, new ItemTypeModel())
        {
        }

        public string ItemId { get => this.itemTypeModel.ItemId; set => this.itemTypeModel.ItemId = value; }

        public string ItemName { get => this.itemTypeModel.ItemName; set => this.itemTypeModel.ItemName = value; }

        public int Seq { get => this.itemTypeModel.Seq; set => this.itemTypeModel.Seq = value; }
    }
}
