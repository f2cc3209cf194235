/*
 * Each instance is one entry in a right-click menu over a MemberSaleListDetail. The indexed
 * constructor turns a menu position into a function code, and the bound command dispatches on that
 * code to the matching method of the shared detail view model, so all entries built on one detail
 * act on that same instance. Positions 1 and 2 both map to the stop action.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using MemberCtrl.ViewModels;
using System;

namespace MemberCtrl.ViewModels
{
    public class RightMouseMenuViewModel : BaseViewModel
    {
        /// <summary>
        /// 代碼
        /// </summary>
        public string FuncCode
        {
            get;
            set;
        }

        /// <summary>
        /// 顯示名稱
        /// </summary>
        public string FuncName
        {
            get;
            set;
        }

        /// <summary>
        /// 右鍵菜單命令
        /// </summary>
        public DelegateCommand OnClickRightMouseMenuCommand { get; set; }

        public MemberSaleListDetail viewModel { get; set; }

        public RightMouseMenuViewModel(MemberSaleListDetail viewModel) : base()
        {
            // The command can always execute, and its parameter is ignored.
            OnClickRightMouseMenuCommand = new DelegateCommand(OnClickRightMouseMenu, o => true);
            this.viewModel = viewModel;
        }

        /// <summary>
        /// 菜单项: 0 退款, 1 退卡, 2 退会员 (同退卡), 3 重打
        /// </summary>
        public RightMouseMenuViewModel(MemberSaleListDetail viewModel, string funcName, int index) : this(viewModel)
        {
            FuncName = funcName;
            // The index must be 0 to 3, or the array lookup throws IndexOutOfRangeException; for
            // example, index 2 yields "FuncStop", the same code as index 1.
            FuncCode = new[] { "FuncModify", "FuncStop", "FuncStop", "FuncPrint" }[index];
        }

        /// <summary>
        /// 點擊右鍵菜單
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickRightMouseMenu(object obj)
        {
            // This relies on FuncCode having been set, as the indexed constructor does; a null
            // code would make Equals throw.
            if (FuncCode.Equals("FuncModify"))
            {
                FuncModify();
            }
            if (FuncCode.Equals("FuncPrint"))
            {
                FuncPrint();
            }
            if (FuncCode.Equals("FuncStop"))
            {
                FuncStop();
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void FuncModify()
        {
            viewModel.FuncModify();
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void FuncPrint()
        {
            viewModel.FuncPrintput();
        }

        /// <summary>
        /// 終止
        /// </summary>
        private void FuncStop()
        {
            // Both the refund-card and refund-member entries end up here.
            viewModel.SaveFuncStop();
        }
    }
}
