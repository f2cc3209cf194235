namespace BEA01.ViewModels.BillOperator
{
    /// <summary>
    /// 单项右键菜单的权限项 (ItemDetailViewModel 以 Key/Value 建立)
    /// </summary>
    public partial class MouseRightClickViewModel
    {
        public MouseRightClickViewModel()
        {
        }

        /// <summary>
        /// 权限名称
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 权限值
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 菜单 7: 重算本单
        /// </summary>
        private void RunMenuFunction7()
        {
            this.viewModel?.resetMainBillInfo();
        }

        /// <summary>
        /// 菜单 8: 回到账单层
        /// </summary>
        private void RunMenuFunction8()
        {
            if (this.viewModel != null)
            {
                this.viewModel.HierarchicalSwitch = 0;
            }
        }
    }
}
