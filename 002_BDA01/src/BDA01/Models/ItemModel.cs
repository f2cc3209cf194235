/*
 * Plain data holder for an item: identifier, name, price, a count of times and a picture path.
 */
using System.Dynamic;

namespace BDA01.Models{
  /// <summary>
  /// 签退项目信息类
  /// </summary>
  public class ItemModel{
			public string id { get; set; }
			public string name { get; set; }
			public double price { get; set; }
			public int times { get; set; }
			public string pic_path { get; set; }
	}
}
