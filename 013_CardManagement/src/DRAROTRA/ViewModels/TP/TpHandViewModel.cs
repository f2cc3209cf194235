/*
 * Presents one card in a hand of package cards, reading its number, type, item name and price from
 * a TpCardModel and the staff number from the parent TpViewModel. Selecting the card looks up the
 * package in the parent's SourceTp whose id equals the card's pkgTktId. When
 * FunAppSetting("TpTip") is true, it first copies up to three of that package's contents into
 * SourceContList. It then makes the package the parent's SelectTp. Both the parent and the card
 * model must be set, as the constructor does, before any property or command is used.
 */
using BN_Base.Commands;
using BN_Base.Model.ChgTpItem;
using System.Collections.ObjectModel;
using System.Linq;

namespace DRAROTRA.ViewModels.TP
{
    public class TpHandViewModel : BN_Base.ViewModels.BaseViewModel
    {
        #region Field

        /// <summary>
        /// The card-derived properties dereference this field with no null check, so a null model
        /// makes them throw.
        /// </summary>
        private TpCardModel _model;

        private ObservableCollection<TpCont> _sourceContList;

        private DelegateCommand _onSelectFuncCommand;

        private DelegateCommand _onMouseEnterCommand;

        private TpViewModel _viewModel;

        #endregion Field

        #region Property

        public TpCardModel model
        {
            get { return _model; }
            set { _model = value; RaisePropertyChanged(nameof(model)); }
        }

        /// <summary>
        /// CardNo, CardType, ItemName and ItemPrice raise no notification of their own: replacing
        /// model notifies only "model", so bindings to these keep their old values.
        /// </summary>
        public string CardNo
        {
            get { return _model.cardno; }
        }

        public string CardType
        {
            get { return _model.typeName; }
        }

        public string ItemName
        {
            get { return _model.serverName; }
        }

        public double ItemPrice
        {
            get { return _model.serverPrice; }
        }

        /// <summary>
        /// Reads through the parent on each get, so a null viewModel throws here.
        /// </summary>
        public string StaffNo
        {
            get { return _viewModel.StaffNo; }
        }

        public bool IsEnableTpTip
        {
            // Calls FunAppSetting again on each read rather than caching the constructor's result.
            get { return FunAppSetting("TpTip"); }
        }

        public ObservableCollection<TpCont> SourceContList
        {
            get { return _sourceContList; }
            set { _sourceContList = value; RaisePropertyChanged(nameof(SourceContList)); }
        }

        public DelegateCommand OnSelectFuncCommand
        {
            get { return _onSelectFuncCommand; }
            set { _onSelectFuncCommand = value; RaisePropertyChanged(nameof(OnSelectFuncCommand)); }
        }

        public DelegateCommand OnMouseEnterCommand
        {
            get { return _onMouseEnterCommand; }
            set { _onMouseEnterCommand = value; RaisePropertyChanged(nameof(OnMouseEnterCommand)); }
        }

        public TpViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; RaisePropertyChanged(nameof(viewModel)); }
        }
        #endregion Property

        #region Constractor

        public TpHandViewModel(TpViewModel viewModel, TpCardModel model)
        {
            this.viewModel = viewModel;
            this.model = model;
            OnSelectFuncCommand = new DelegateCommand(OnSelectFunc, (e) => true);

            // With TpTip off, OnMouseEnterCommand stays null, so a view binding to it gets no
            // command.
            if (FunAppSetting("TpTip"))
            {
                OnMouseEnterCommand = new DelegateCommand((e) => ShowSelectedBackground(), (e) => true);
            }
        }
        #endregion Constractor

        #region CommandMethod

        public async void OnSelectFunc(object obj)
        {
            // The contents preview is built only when TpTip is on, and FirstOrDefault takes the
            // first package if several share the id.
            if (FunAppSetting("TpTip"))
            {
                //卡的套票内容 (套票列表)
                var result = viewModel.SourceTp.FirstOrDefault(t => t.id == model.pkgTktId);

                ObservableCollection<TpCont> rtnList = new ObservableCollection<TpCont>();

                // A missing package or a null or empty content list leaves rtnList empty, which
                // still replaces any earlier preview.
                if (result != null && result.contList != null && result.contList.Count > 0)
                {
                    int index = 0;
                    // Copies at most the first three contents: five contents give indices 0, 1 and
                    // 2, while two contents give both.
                    while (index < 3 && index < result.contList.Count)
                    {
                        rtnList.Add(result.contList[index]);
                        index++;
                    }
                }
                // A new collection is assigned each time, so the setter's change notification
                // refreshes the binding.
                SourceContList = rtnList;
            }

            // Runs whether TpTip is on or off.
            Card_1_MouseUpEvent();
        }

        #endregion CommandMethod

        #region PrivateMethod

        /// <summary>
        /// If no package matches pkgTktId, the ?? falls back to the current SelectTp, so a failed
        /// lookup keeps the previous selection instead of clearing it.
        /// </summary>
        private void Card_1_MouseUpEvent()
        {
            //再购: 选中卡的套票
            viewModel.SelectTp = viewModel.SourceTp.FirstOrDefault(t => t.id == model.pkgTktId) ?? viewModel.SelectTp;
        }

        private void ShowSelectedBackground()
        {
        }

        private void ShowNormalBackground()
        {
        }
        #endregion PrivateMethod
    }
}
