/*
 * Represents one right-hand order row on the service-assessment screen. It wraps an AssessOrder
 * and offers the assessment entries that order can be matched with.
 */
using BEA01.Models.ServiceEval;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
namespace BEA01.ViewModels.ServiceEval
{
    /// <summary>
    /// 处置单（单条）相关ViewModel
    /// </summary>
    public class ServiceOrderViewModel : BaseViewModel
    {
        #region Model处置单
        AssessOrder _model;
        /// <summary>
        /// 处置单Model
        /// </summary>
        public AssessOrder model
        {
            get { return _model; }
            set { _model = value; }
        }
        #endregion

        #region SelectViewModel选中处置单
        AssessViewModel _selectAssess;
        /// <summary>
        /// 选中处置单
        /// </summary>
        public AssessViewModel SelectAssess
        {
            get { return _selectAssess; }
            set { _selectAssess = value; }
        }
        #endregion

        #region SourceAssess处置单来源（和服务项目匹配）
        ObservableCollection<AssessViewModel> _sourceAssess;
        /// <summary>
        /// 处置单来源
        /// </summary>
        public ObservableCollection<AssessViewModel> SourceAssess
        {
            get { return _sourceAssess; }
            set { _sourceAssess = value; }
        }
        #endregion

        ServiceEvalViewModel _vm;
        public ServiceEvalViewModel vm
        {
            get { return _vm; }
            set { _vm = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="vm">父ViewModel</param>
        /// <param name="order">处置单 Model</param>
        public ServiceOrderViewModel(ServiceEvalViewModel vm, AssessOrder order, List<AssessInfo> asList)
        {
            this._vm = vm;
            this.model = order;
            // ObservableCollection enumerates the Select at once, so these side effects run during
            // construction. Every AssessInfo gets this order as its Order, replacing any order set
            // by an earlier row built from the same list. SelectAssess ends as the wrapper of the
            // last entry whose AssessID equals the order's. For AssessIDs 3, 5, 5 and
            // order.AssessID 5 it is the third entry; with no match it stays null.
            SourceAssess = new ObservableCollection<AssessViewModel>(asList.Select(x =>
            {
                var nvm = new AssessViewModel(x);
                x.Order = order;

                if (x.AssessID == order.AssessID)
                {
                    SelectAssess = nvm;
                }
                return nvm;
            }));
        }
    }
}
