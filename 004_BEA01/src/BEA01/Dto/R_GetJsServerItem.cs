/*
 * Wraps JsServerItemModel records in serverItem, which is null until a caller assigns it.
 */
using BEA01.Models.ChangeItem;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class JsServiceItemRes
    {
		public List<JsServerItemModel> serverItem
		{
			get;
			set;
		}

    }
}
