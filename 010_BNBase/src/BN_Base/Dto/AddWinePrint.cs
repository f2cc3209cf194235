/*
 * A plain record of settable properties: order, room, member and staff numbers, name, phone, an
 * int type code, total count, days, and end and add times kept as strings.
 */
using System;

namespace BN_Base.Dto
{
    public class AddWinePrint
    {
        public String orderNo { get; set; }

        public int type { get; set; }

        public string name { get; set; }

        public string phone { get; set; }

        public string memberNo { get; set; }

        public string staffNo { get; set; }

        public String roomNo { get; set; }

        public int totalNum { get; set; }

        public int days { get; set; }

        public string endTime { get; set; }

        public string addTime { get; set; }
    }

}
