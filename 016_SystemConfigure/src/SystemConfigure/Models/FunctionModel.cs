using System.Collections.Generic;
using SystemConfigure.ViewModels;

namespace SystemConfigure.Models {
    /// <summary>
    /// 设置菜单的一项: 打开的设置页 (ViewFullName) 或下级菜单 (RelativeFunctionModels)
    /// </summary>
    public class FunctionModel {
        public int Id { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// 设置页的类型全名
        /// </summary>
        public string ViewFullName { get; set; }

        public List<FunctionViewModel> RelativeFunctionModels { get; set; }
    }
}
