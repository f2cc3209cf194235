/*
 * Holds one product's ID, name, price, purchase count and picture path as a mutable record, where
 * each property passes straight through to its private field without checks.
 */
namespace BN_Base.Model.JsAssign
{
	public class ItemModel
	{
		private string id_impl;//       string                      产品ID
		private string name_impl;//       string                      产品名称
		/// <summary>
		/// A double cannot hold values such as 0.1 exactly, and nothing here rounds the price.
		/// </summary>
		private double price_impl;//       double                      产品价格
		private int times_impl;//       int                           购买次数
		private string pic_path_impl;//       string                      项目图片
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
		public double price
		{
			get => price_impl;
			set => price_impl = value;
		}
		public int times
		{
			get => times_impl;
			set => times_impl = value;
		}
		public string pic_path
		{
			get => pic_path_impl;
			set => pic_path_impl = value;
		}
	}
}
