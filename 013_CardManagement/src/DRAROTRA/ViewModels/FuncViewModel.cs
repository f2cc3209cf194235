using BN_Base.ViewModels;

namespace DRAROTRA.ViewModels
{
    public class FuncViewModel : BaseViewModel
    {
        public string FuncName { get; set; }
        public string FuncCode { get; set; }
        public string Icon { get; set; }

        public FuncViewModel()
        {

        }

    }
}
