/*
 * Response wrapper carrying the item list returned by bca01/getitemlist.
 */
namespace BCA01.Dto
{
    public class GetItemListRes
    {
        public System.Collections.Generic.List<Models.ItemModel> itemList
        {
            get; set;
        }
    }
}
