/*
 * Wraps one KfCancelModel row for display next to its parent KfCancelViewModel, and gives a row
 * template two commands to bind to. Settling opens a modal KfCancelPackWindow for this row and
 * refreshes page info once that window closes; showing detail only refreshes page info.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Model;
using BN_Base.Views;
using System.Windows;
using System.Windows.Controls;

namespace BN_Base.ViewModels.KfCancel
{
    /// <summary>
    /// 库存线下ViewModel
    /// </summary>
    public partial class KfCancelInfoViewModel : BaseViewModel
    {

        private KfCancelModel _model;

        /// <summary>
        /// Parent view model. OnSettle passes it to the pack window and uses its view as the dialog
        /// owner, so it must be non-null before the settle command runs.
        /// </summary>
        private KfCancelViewModel _vm;


        private DelegateCommand _OnSettleCommand;

        private DelegateCommand _OnShowDetailCommand;

        /// <summary>
        /// 构造KfCancelInfoViewModel
        /// </summary>
        /// <param name="model">模型</param>
        public KfCancelInfoViewModel(KfCancelViewModel vm, KfCancelModel model)
        {

            this._model = model;
            this._vm = vm;
            this._OnSettleCommand = new DelegateCommand();
            this._OnShowDetailCommand = new DelegateCommand();
            // Neither action reads its command parameter, and both can-execute checks return true
            // for every argument.
            this._OnSettleCommand.ExecuteAction = OnSettle;
            this._OnShowDetailCommand.ExecuteAction = OnShowDetail;
            this._OnShowDetailCommand.CanExecuteFunc = o => true;
            this._OnSettleCommand.CanExecuteFunc = o => true;
        }


        /// <summary>
        /// 单个结算
        /// </summary>
        /// <param name="d"></param>
        private void OnSettle(object d)
        {
            Window win = new KfCancelPackWindow(this.vm, this.model);
            // Owning the dialog by the parent's view keeps it above that window. ShowDialog blocks
            // until the user closes the dialog, so RefreshPageInfo below runs only after the pack
            // window is done.
            win.Owner = this.vm.view;
            win.ShowDialog();
            //Current refresh
            this.RefreshPageInfo();
        }

        /// <summary>
        /// Ignores its parameter and only refreshes page info through the base class.
        /// </summary>
        private void OnShowDetail(object d)
        {
            //Current refresh
            this.RefreshPageInfo();
        }

        /// <summary>
        /// 模型
        /// </summary>
        public KfCancelModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// ViewModel
        /// </summary>
        public KfCancelViewModel vm
        {
            get { return _vm; }
            set { _vm = value; }
        }



        /// <summary>
        /// 单个结算
        /// </summary>
        public DelegateCommand OnSettleCommand
        {
            get { return _OnSettleCommand; }
            set { this._OnSettleCommand = value; }
        }

        /// <summary>
        /// 显示详情
        /// </summary>
        public DelegateCommand OnShowDetailCommand
        {
            get { return _OnShowDetailCommand; }
            set { this._OnShowDetailCommand = value; }
        }
    }
}
