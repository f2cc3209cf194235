using System.Collections.Generic;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 选择授权模式viewmodel
    /// </summary>
    public class MemberAuthViewModel
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public MemberAuthViewModel()
        {

        }

        #endregion

        #region 属性

        /// <summary>
        /// 显示图标
        /// </summary>
        public string Icon { get; set; }        

        /// <summary>
        /// 授权类型
        /// </summary>
        public int AuthType { get; set; }
        /// <summary>
        /// 提示内容
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// 字体颜色
        /// </summary>
        public string ForeColor { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 该授权的项目
        /// </summary>
        public List<MemberItemsViewModel> AuthList { get; set; } = new List<MemberItemsViewModel>();

        /// <summary>
        /// 授权的次数项目
        /// </summary>
        public List<MemberItemsViewModel> AuthAmount { get; set; }

        #endregion
    }
}
