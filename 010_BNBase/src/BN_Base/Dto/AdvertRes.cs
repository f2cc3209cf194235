/*
 * A response wrapper whose one list is what GetAdvertList hands back.
 */
using BN_Base.Model;
using System.Collections.Generic;

namespace BN_Base.Dto
{
    public class AdvertRes
    {
        public List<AdvertModel> advertVoList { get; set; }
    }
}
