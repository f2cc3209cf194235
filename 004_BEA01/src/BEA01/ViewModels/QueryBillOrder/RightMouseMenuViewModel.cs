/*
 * One right-click menu entry for a bill row. FuncCode identifies the action and FuncName is the
 * text shown; BillItemViewMode keeps a list of these entries.
 */
using BN_Base.ViewModels;

namespace BEA01.ViewModels.QueryBillOrder
{
    public class RightMouseMenuViewModel:BaseViewModel
    {
        private string _FuncCode;
        /// <summary>
        /// 功能码
        /// </summary>
        public string FuncCode
        {
            get { return _FuncCode; }
            set { _FuncCode = value; }
        }

        private string _FuncName;
        /// <summary>
        /// 功能名
        /// </summary>
        public string FuncName
        {
            get { return _FuncName; }
            set { _FuncName = value; }
        }
    }
}
