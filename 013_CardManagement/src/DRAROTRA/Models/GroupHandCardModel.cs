namespace DRAROTRA.Models
{
    /// <summary>
    /// 手牌卡对象 模型
    /// </summary>
    public class GroupHandCardModel
    {

        /// <summary>
        /// 手牌卡ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno { get; set; }

        /// <summary>
        /// 状态（-1:预办 0:停用 1:启用）
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 性别（0:男 1:女）
        /// </summary>
        public int sex { get; set; }

        /// <summary>
        /// 是否儿童（0:否 1:是）
        /// </summary>
        public int child { get; set; }

        /// <summary>
        /// 卡名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createtime { get; set; }

        /// <summary>
        /// This is a read-only alias of cardno, so setting cardno changes it too.
        /// </summary>
        public string CardNo => cardno;

        /// <summary>
        /// 状态名称
        /// </summary>
        public string StatusName => status == -1 ? "预办" : status == 0 ? "停用" : status == 1 ? "启用" : status.ToString();

        /// <summary>
        /// A read-only alias of createtime, passed through without date parsing.
        /// </summary>
        public string CreateOn => createtime;
    }
}
