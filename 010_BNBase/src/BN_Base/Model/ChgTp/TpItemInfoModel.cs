using System.Collections.Generic;

namespace BN_Base.Model.ChgTpItem
{
    /// <summary>
    /// 套票列表实体类
    /// </summary>
    public class TpItemInfoModel
    {
        /// <summary>
        /// 项目名称
        /// </summary>
        public string pkgName { get; set; }

        /// <summary>
        /// 总价
        /// </summary>
        public double pkgPrice { get; set; }

        /// <summary>
        /// 换票ID
        /// </summary>
        public string pkgId { get; set; }

        /// <summary>
        /// 换票分组集合
        /// </summary>
        public List<TpDetail> groupList { get; set; }

    }

    /// <summary>
    /// One group entry of TpItemInfoModel.groupList. surplus counts what is still to be exchanged
    /// out of src_num. Both are 0 when never set, and this class does not relate them.
    /// </summary>
    public class TpDetail
    {
        /// <summary>
        /// 客群ID
        /// </summary>
        public string pkg_id { get; set; }

        /// <summary>
        /// 客群名称集合
        /// </summary>
        public string itemNames { get; set; }

        /// <summary>
        /// 总数量
        /// </summary>
        public int src_num  { get; set; }

        /// <summary>
        /// 待更换数量
        /// </summary>
        public int surplus { get; set; }
    
    }
}
