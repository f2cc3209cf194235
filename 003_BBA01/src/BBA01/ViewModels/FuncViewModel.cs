/*
 * Carries a function entry's name, code and icon as plain settable values with no other logic; all
 * three stay null until assigned.
 */
using BN_Base.ViewModels;

namespace BBA01.ViewModels
{
    public partial class FuncViewModel : BaseViewModel
    {
        private string _funcName;
        private string _funcCode;
        private string _Icon;


        public string FuncName { get => _funcName; set => _funcName = value; }
        public string FuncCode { get => _funcCode; set => _funcCode = value; }
        public string Icon { get => _Icon; set => _Icon = value; }

        public FuncViewModel()
        {

        }
    }
}
