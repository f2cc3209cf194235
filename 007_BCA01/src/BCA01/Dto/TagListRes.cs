using System.Collections.Generic;
using BCA01.Models;

namespace BCA01.Dto
{
    /// <summary>
    /// 标签 (口味) 列表
    /// </summary>
    public class TagListRes
    {
        public List<TagModel> tagList { get; set; }
    }
}
