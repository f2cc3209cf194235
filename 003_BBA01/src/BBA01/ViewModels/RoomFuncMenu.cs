/*
 * A single entry in a room's function menu, carrying a function code, name and icon and a click
 * command that dispatches on the code. Some room function IDs get their own handlers, an empty
 * code does nothing, and any other code is passed to OpenFunc.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public partial class RoomFuncMenu : BaseViewModel
    {
        public string FuncCode { get; set; }
        public string FuncName { get; set; }
        public string FuncIcon { get; set; }
        public DelegateCommand OnClickFuncMenuCommand { get; set; }
        /// <summary>
        /// The owning room info view model, taken from the constructor.
        /// </summary>
        private RoomInfoViewModel viewModel { get; set; }

        public RoomFuncMenu(RoomInfoViewModel viewModel)
        {
            this.viewModel = viewModel;
            // The can-execute test returns true, so the menu item is never disabled.
            OnClickFuncMenuCommand = new DelegateCommand(OnClickFuncMenu, obj => true);
        }

        private async void OnClickFuncMenu(object e)
        {
            switch (FuncCode)
            {
                case RoomFunctionID.Loan:
                    LoanMoney();
                    break;

                case RoomFunctionID.Return:
                    ReturnMoney();
                    break;

                // An empty code is handled here so it does not fall through to OpenFunc in the
                // default branch.
                case "":
                    break;

                case RoomFunctionID.ChangeRoom:
                    BedManage();
                    break;

                default:
                    OpenFunc(FuncCode);
                    break;
            }
        }

        //房间处理功能

        private void LoanMoney() //借款
        {

        }

        private void ReturnMoney() //还款
        {

        }

        private void ChangeRoom() //换房
        {
        }

        private void BedManage() //床位管理
        {

        }
    }
}
