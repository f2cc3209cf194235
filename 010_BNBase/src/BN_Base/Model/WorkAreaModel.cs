/*
 * Links one work area's number and name to a terminal ID, all as plain strings with direct get/set
 * access and no checks.
 */
namespace BN_Base.Model
{
	public class WorkAreaModel
	{
		private string areaId_impl;//       string                      工作区编号
		private string areaName_impl;//       string                      工作区名称
		private string id_impl;//       string                      终端ID
		public string areaId
		{
			get => areaId_impl;
			set => areaId_impl = value;
		}
		public string areaName
		{
			get => areaName_impl;
			set => areaName_impl = value;
		}
		public string id
		{
			get => id_impl;
			set => id_impl = value;
		}
	}
}
