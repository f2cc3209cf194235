/*
 * Wraps JsCanDoModel records in itemList, which stays null until a caller assigns it.
 */
using BEA01.Models.BillOperatorModel;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class JsCanDoRes
    {

		public List<JsCanDoModel> itemList
		{
			get;
			set;
		}
    }
}
