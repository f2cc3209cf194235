namespace BDA01.ViewModels.StaffOperator
{
    /// <summary>
    /// 选择项目窗口 (SelectItemViewModel) 的一行: 各列 Box001.. 与勾选
    /// </summary>
    public partial class ItemViewModel
    {
        public ItemViewModel()
        {
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Box001 { get; set; }

        /// <summary>
        /// 项目ID
        /// </summary>
        public string Box002 { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string Box004 { get; set; }

        /// <summary>
        /// 数量 (钟数)
        /// </summary>
        public string Box005 { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Box009 { get; set; }

        /// <summary>
        /// 加钟数
        /// </summary>
        public string Box010 { get; set; }

        private bool isCheck;

        /// <summary>
        /// 勾选
        /// </summary>
        public bool IsCheck
        {
            get { return this.isCheck; }
            set { this.SetProperty(ref this.isCheck, value); }
        }
    }
}
