/*
 * One sold-out entry row that pairs its model with the list view model. Its delete command calls
 * that list's DeleteRecord with the entry's id.
 */
using BN_Base.Commands;
using BN_Base.Model.SellOut;

namespace BN_Base.ViewModels.SellOut
{
    /// <summary>
    /// 一条估清记录
    /// </summary>
    public class SellItemViewModel : BaseViewModel
    {
        /// <summary>
        /// Both model and vm must be set before the delete command runs, because the command reads
        /// each of them.
        /// </summary>
        public SellItemModel model { get; set; }

        public SellOutViewModel vm { get; set; }

        /// <summary>
        /// 删除该估清
        /// </summary>
        public DelegateCommand OnDeleteCommand => new DelegateCommand(d => this.vm.DeleteRecord(this.model.id));
    }
}
