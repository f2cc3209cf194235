/*
 * Describes one staff member by internal number, name, badge code, sex, worker types and store.
 * All values are exposed through plain get/set with no validation.
 */
namespace BN_Base.Model
{
	public class UserInfoModel
	{
		private string staffId_impl;//       string                      内部员工编号
		private string name_impl;//       string                      员工名字
		private string code_impl;//       string                      员工工牌号
		/// <summary>
		/// An int with no listed codes, so any value can be set, and a new instance reads 0.
		/// </summary>
		private int sex_impl;//       int                           性别
		/// <summary>
		/// Several worker types share this one string, and this class does not define or check how
		/// they are joined.
		/// </summary>
		private string workerTypes_impl;//		 string					工种多选
		private string storeId_impl;//       string                      门店ID
		public string staffId
		{
			get => staffId_impl;
			set => staffId_impl = value;
		}
		public string name
		{
			get => name_impl;
			set => name_impl = value;
		}
		public string code
		{
			get => code_impl;
			set => code_impl = value;
		}
		public int sex
		{
			get => sex_impl;
			set => sex_impl = value;
		}
		public string workerTypes
		{
			get => workerTypes_impl;
			set => workerTypes_impl = value;
		}
		public string storeId
		{
			get => storeId_impl;
			set => storeId_impl = value;
		}
	}
}
