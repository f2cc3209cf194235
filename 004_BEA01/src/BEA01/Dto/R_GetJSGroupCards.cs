/*
 * Wraps RoomModel records in roomList, which is null until a caller sets it.
 */
using BEA01.Models.GroupCards;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class GroupCardsRes
    {
		public List<RoomModel> roomList
		{
			get;
			set;
		}
    }
}
