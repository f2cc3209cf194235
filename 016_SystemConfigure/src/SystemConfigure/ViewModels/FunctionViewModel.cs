/*
 * A read-only view-model over one FunctionModel menu entry, for binding. Every property reads
 * straight through to the wrapped model.
 */
using System.Collections.Generic;
using BN_Base.ViewModels;
using SystemConfigure.Models;

namespace SystemConfigure.ViewModels {
    /// <summary>
    /// 设置菜单的一项
    /// </summary>
    public class FunctionViewModel : BaseViewModel {
        public FunctionModel model { get; }

        public int Id => model.Id;

        public string Text => model.Text;

        public string ViewFullName => model.ViewFullName;

        /// <summary>
        /// The child menu entries. This is null when the model never set the list.
        /// </summary>
        public List<FunctionViewModel> RelativeFunctionModels => model.RelativeFunctionModels;

        /// <summary>
        /// model must not be null, or every property getter throws.
        /// </summary>
        public FunctionViewModel(FunctionModel model) {
            this.model = model;
        }
    }
}
