/*
 * Pairs a category ID with its name; both are plain strings that stay null until a caller sets
 * them.
 */
namespace BN_Base.Model.JsAssign
{
	public class ItemTypeModel
	{
		private string id_impl;//       string                      分类ID
		private string name_impl;//       string                      分类名称
		public string id
		{
			get => id_impl;
			set => id_impl = value;
		}
		public string name
		{
			get => name_impl;
			set => name_impl = value;
		}
	}
}
