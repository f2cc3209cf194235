/*
 * Builds the display state for one bill item on a card query screen, plus a right-click menu whose
 * entries act on that item. The ItemDetailViewModel constructor may recalculate the item amount,
 * then looks up a package group in the supplied tpModel by item name. It lists that package's rows
 * and surplus values into TpPrice and picks the icon paths. Next it turns each row of the shared
 * RightMenuTable into a MenuViewModel and clears the table. When clicked with the QD01 type, a
 * MenuViewModel asks for a staff member and sends the change through the parent query view model's
 * service.
 */
namespace DRAROTRA.ViewModels.QueryCardBill
{
    using BN_Base.ViewModels;
    using System.Collections.ObjectModel;
    using DRAROTRA.Models;
    using DRAROTRA.SourceManagement;
    using System.Text;
    using SourceManagement = DRAROTRA.SourceManagement.CurrentMangement;
    using System.Collections.Generic;
    using BN_Base.Commands;
    using BN_Base.Model.ChgTpItem;
    using BN_Base.Views;
    using System.Linq;
    using System;
    using System.Threading.Tasks;
    using DRAROTRA.IServices;

    public partial class ItemDetailViewModel : BaseViewModel
    {
        private QueryCardBillModel _Model;
        /// <summary>
        /// The bill item being shown; the constructor may overwrite its amount, so callers see the
        /// recalculated value on the same object.
        /// </summary>
        public QueryCardBillModel model
        {
            get { return this._Model; }
            set { SetProperty(ref this._Model, value); }
        }

        private ObservableCollection<MenuViewModel> _SourceMouseRightMenu;
        public ObservableCollection<MenuViewModel> SourceMouseRightMenu
        {
            get { return this._SourceMouseRightMenu; }
            set { SetProperty(ref this._SourceMouseRightMenu, value); }
        }

        private string _Icon;
        /// <summary>
        /// Set only in the constructor and raises no change notification, so later changes would
        /// not reach a bound view.
        /// </summary>
        public string Icon { get => _Icon; }

        private string _BackColor;
        public string BackColor { get => _BackColor; }

        private string _IsShowMenu;
        public string IsShowMenu
        {
            get { return this._IsShowMenu; }
            set { SetProperty(ref this._IsShowMenu, value); }
        }

        private int cardType;
        public int CardType
        {
            get { return this.cardType; }
            set { SetProperty(ref this.cardType, value); }
        }

        private int cardId;
        public int CardId
        {
            get { return this.cardId; }
            set { SetProperty(ref this.cardId, value); }
        }

        /// <summary>
        /// True only when the constructor found a package code for this item and assigned
        /// SourceContList.
        /// </summary>
        public bool IsEnableTpTip => this.SourceContList != null;

        private ObservableCollection<TpDetail> _SourceContList;

        public ObservableCollection<TpDetail> SourceContList
        {
            get
            {
                return _SourceContList;
            }

            set
            {
                _SourceContList = value;
            }
        }

        private string _TpPrice;
        /// <summary>
        /// Holds one "names | surplus" line per package row and raises its change notification by
        /// hand.
        /// </summary>
        public string TpPrice
        {
            get
            {
                return _TpPrice;
            }

            set
            {
                _TpPrice = value;
                OnPropertyChanged(() => TpPrice);
            }
        }

        private QueryCardBillViewMode _viewModel;
        public QueryCardBillViewMode viewModel
        {
            get { return this._viewModel; }
            set { SetProperty(ref this._viewModel, value); }
        }

        public ItemDetailViewModel(QueryCardBillModel model, int cardType, int cardId, QueryCardBillViewMode viewModel, BN_Base.Model.ChgTpItem.TpItemInfoModel tpModel)
        {
            this.model = model;
            this.CardType = cardType;
            this.CardId = cardId;
            this.viewModel = viewModel;

            // The amount is recomputed through CalcHelper only when CardType differs from the
            // model's is_pack_ticket value; otherwise the model's own amount is kept.
            if (this.CardType != model.is_pack_ticket)
            {
                this.model.amount = CalcHelper.CalcItemTotalPrice(this.model);
            }

            string itemCode = string.Empty;

            // Without tpModel the icon becomes "Resources/imgs/" + CardType + "hight.png", for
            // example "3hight.png" when CardType is 3. With tpModel but no matching group, _Icon
            // stays null.
            if (tpModel != null)
            {
                if (tpModel != null)
                {
                    // The first search needs the exact item name among the comma-separated
                    // itemNames, with null read as empty, and src_num equal to the item's num. For
                    // example, itemNames "A,B" with name "B" and num 2 matches only a group whose
                    // src_num is 2.
                    var opRecordItemEntity = (
                        from tp in tpModel.groupList
                        where (tp.itemNames ?? "").Split(',').Contains(model.name) && tp.src_num == model.num
                        select tp).FirstOrDefault();

                    if (opRecordItemEntity != null)
                    {
                        itemCode = opRecordItemEntity.pkg_id;
                    }
                    else
                    {
                        // The fallback drops the num condition and takes the first group listing
                        // the name.
                        var recordItemEntity = (
                            from tp in tpModel.groupList
                            where (tp.itemNames ?? "").Split(',').Contains(model.name)
                            select tp).FirstOrDefault();

                        if (recordItemEntity != null)
                        {
                            itemCode = recordItemEntity.pkg_id;
                        }
                    }
                }

                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(itemCode))
                {
                    if (tpModel != null)
                    {
                        // Every group sharing the found pkg_id is gathered, so one package can
                        // give several rows.
                        var tp = tpModel.groupList.Where(p => p.pkg_id == itemCode).ToList();
                        this.SourceContList = tp.ToObservableCollection();
                        if (tp != null)
                        {
                            decimal cost = 0;
                            foreach (var item in tp)
                            {
                                // AppendLine adds a line break after each row, so TpPrice ends
                                // with a trailing newline.
                                sb.AppendLine(item.itemNames + " | " + item.surplus);
                                cost += item.surplus;
                            }

                            if (!string.IsNullOrEmpty(sb.ToString()))
                            {
                                this.TpPrice = sb.ToString();
                            }
                            // bool.ToString gives "True" or "False", so the file is "TrueB.png" or
                            // "FalseB.png". Here it is always "True", because itemCode came from
                            // one of these groups.
                            this._Icon = "Resources/imgs/" + tp.Any().ToString() + "B.png";
                        }
                    }
                }
            }
            else
                this._Icon = "Resources/imgs/" + this.CardType + "hight.png";

            this._BackColor = "Resources/imgs/back.png";

            this.IsShowMenu = "Resources/imgs/menu.png";

            // Each table row becomes one menu entry: FUNC_NAME gives the label, PARAM_4 is
            // converted to the integer action type, and PARAM_5 gives the icon.
            if (SourceManagement.RightMenuTable != null)
            {
                this.SourceMouseRightMenu = new ObservableCollection<MenuViewModel>();
                var funs = new List<MenuViewModel>();

                foreach (var row in SourceManagement.RightMenuTable.Rows)
                {
                    CurrentMangement.RefreshCurrentMangement();

                    var fun = new MenuViewModel(this) { FuncName = row.GetField("FUNC_NAME").ToSafeString(), FuncType = Convert.ToInt32(row.GetField("PARAM_4")), FuncIcon = row.GetField("PARAM_5").ToSafeString() };
                    funs.Add(fun);
                }

                // The shared table is cleared once it has been read, so a later item gets no menu
                // unless the table is filled again.
                SourceManagement.RightMenuTable = null;

                // Replaces the empty collection created above with the filled one, raising the
                // change notification a second time.
                this.SourceMouseRightMenu = funs.ToObservableCollection();
            }
        }
    }

    public class MenuViewModel
    {
        private string _FuncName;
        public string FuncName
        {
            get { return this._FuncName; }
            set { this._FuncName = value; }
        }

        private int _FuncType;
        public int FuncType
        {
            get { return this._FuncType; }
            set { this._FuncType = value; }
        }

        private string _FuncIcon;
        public string FuncIcon
        {
            get { return this._FuncIcon; }
            set { this._FuncIcon = value; }
        }

        private DelegateCommand _OnClickRightMouseMenuCommand;
        public DelegateCommand OnClickRightMouseMenuCommand
        {
            get { return this._OnClickRightMouseMenuCommand; }
            set { this._OnClickRightMouseMenuCommand = value; }
        }

        /// <summary>
        /// The owning item view model, passed in by the constructor; the click handler reads its
        /// model and its parent query view model.
        /// </summary>
        private ItemDetailViewModel _viewModel;
        public ItemDetailViewModel viewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }

        public MenuViewModel(ItemDetailViewModel viewModel)
        {
            OnClickRightMouseMenuCommand = new DelegateCommand(OnClickRightMouseMenu);
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Declared async void, so its exceptions are not returned to any caller. Only FuncType
        /// QD01 has an action; any other type does nothing.
        /// </summary>
        public async void OnClickRightMouseMenu(object obj)
        {
            var model = this.viewModel.model;

            if (this.FuncType == (int)TreeMenuKH.QD01)
            {
                StaffSearchView staffSearchView = new StaffSearchView();

                // ShowDialog returns bool?, which is cast to bool; a cancelled dialog returns
                // false, and nothing is sent.
                if ((bool)staffSearchView.ShowDialog())
                {
                    string cancelCode = staffSearchView.staffNo;
                    string cancelName = staffSearchView.staffName;

                    SourceManagement.RefreshCurrentMangement();

                    // The service call runs on a pool thread via Task.Run, passing the item id,
                    // card number and chosen staff number. Any Ret other than Suc shows the
                    // returned Remark through the parent query view model.
                    var chgRtn = await Task.Run(() => this.viewModel.viewModel.baa01Service.ChgTpStaff(model.id, model.cardno, cancelCode));
                    if (chgRtn.Ret != (int)CommonEnums.ServerMessageEnum.Suc) this.viewModel.viewModel.ShowErrMsg(chgRtn.Remark);
                }
            }
        }
    }
}
