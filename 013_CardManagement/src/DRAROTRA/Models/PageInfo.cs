/*
 * Models for a paged query and its reply. PageInfo carries page size, index, sort, search key and
 * status filter. PageList holds one page of rows with the total count, and PageResult wraps two
 * such pages.
 */
using System.Collections.Generic;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 分页查询条件
    /// </summary>
    public class PageInfo
    {
        public int Size { get; set; }

        public int PageIndex { get; set; }

        /// <summary>
        /// 查询条件
        /// </summary>
        public object Request { get; set; }

        public string OrderBy { get; set; }

        public bool IsAsc { get; set; }

        public string SearchKey { get; set; }

        public int Size2 { get; set; }

        public int PageIndex2 { get; set; }

        /// <summary>
        /// 选中的手牌状态
        /// </summary>
        public List<string> StatusList { get; set; }
    }

    /// <summary>
    /// 一页数据
    /// </summary>
    public class PageList<T>
    {
        /// <summary>
        /// Starts as an empty list, so readers need no null check unless a setter assigns null.
        /// </summary>
        public List<T> List { get; set; } = new List<T>();

        /// <summary>
        /// 总条数
        /// </summary>
        public int Total { get; set; }
    }

    /// <summary>
    /// 分页查询结果
    /// </summary>
    public class PageResult<T>
    {
        /// <summary>
        /// Both pages are created up front and are never null by default; which one a caller fills
        /// is not decided here.
        /// </summary>
        public PageList<T> PageInfo { get; set; } = new PageList<T>();

        public PageList<T> Result { get; set; } = new PageList<T>();
    }
}
