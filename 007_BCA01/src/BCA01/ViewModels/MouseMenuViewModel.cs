/*
 * Represents one right-click menu entry with a label, a type code and an icon, tied to the item it
 * acts on; its click command is routed to OnClickRightMouseMenu.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BCA01.ViewModels
{
    public class MouseMenuViewModel : BaseViewModel
    {
        public string FuncName { get; set; }

        public int funcType { get; set; }

        public string FuncIcon { get; set; }

        public DelegateCommand OnClickRightMouseMenuCommand { get; set; }

        /// <summary>
        /// The item this menu entry belongs to, set once at construction.
        /// </summary>
        private ItemViewModel viewModel { get; set; }

        public MouseMenuViewModel(ItemViewModel viewModel)
        {
            this.viewModel = viewModel;
            OnClickRightMouseMenuCommand = new DelegateCommand(OnClickRightMouseMenu);
        }

        private void OnClickRightMouseMenu(object d)
        {
            
        }
    }
}
