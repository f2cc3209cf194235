/*
 * Pairs a DealJSStaffModel list with a DealRoomModel list, and both stay null until assigned.
 */
using BEA01.Models.DealStaffAndRoom;
using System.Collections.Generic;

namespace BEA01.Dto
{
    public class DealStaffAndRoomRes
    {

		public List<DealJSStaffModel> onServer
		{
			get;
			set;
		}

		public List<DealRoomModel> restRoom
		{
			get;
			set;
		}
    }
}
