/*
 * Holds print data as string-keyed maps of string-to-object maps.
 */
using System;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class BillShoeNoPrint
    {
        public Dictionary<string, Dictionary<string, Object>> handList;
    }
}
