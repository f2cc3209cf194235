/*
 * Backs a dialog for choosing one recharge-gift option. The constructor wraps each given model in
 * a RcgGiveViewModel for the list, creates its own MemberService and builds the submit command.
 * Submitting takes the row selected in the view's list and asks the service to verify that
 * recharge together with the authorization flag from IsAuth. It then shows any message the service
 * returns, and on success sets the view's DialogResult to true.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MemberCtrl.Dto;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Views;
using Utility.Tool.Controls;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    public class SelectRcgGiveViewModel : BaseViewModel
    {

        private ObservableCollection<RcgGiveViewModel> _sourceRcgGive;

        public ObservableCollection<RcgGiveViewModel> SourceRcgGive
        {
            get { return _sourceRcgGive;}
            set { _sourceRcgGive = value;}
        }

        private RcgGiveViewModel _selectItem;
        public RcgGiveViewModel SelectItem
        {
            get { return _selectItem;}
            set { _selectItem = value;}
        }

        private DelegateCommand _onClickSubmitCommand;

        public DelegateCommand OnClickSubmitCommand
        {
            get { return _onClickSubmitCommand;}
            set { _onClickSubmitCommand = value;}
        }

        private SelectRcgGiveView _view;

        public SelectRcgGiveView view
        {
            get { return _view;}
            set { _view = value;}
        }

        private IMemberService _memberService;

        public IMemberService memberService
        {
            get { return _memberService;}
            set { _memberService = value;}
        }
        /// <summary>
        /// Chains with an empty list, so the dialog starts with no rows.
        /// </summary>
        public SelectRcgGiveViewModel(SelectRcgGiveView view) : this(view, new List<RcgGiveModel>())
        {
        }

        public SelectRcgGiveViewModel(SelectRcgGiveView view, List<RcgGiveModel> rcgList)
        {
            this.view = view;
            memberService = new MemberService();
            List<RcgGiveViewModel> Templist = new List<RcgGiveViewModel>();
            foreach (var o in rcgList)
            {
                RcgGiveViewModel model = new RcgGiveViewModel(o);
                Templist.Add(model);
            }
            SourceRcgGive = new ObservableCollection<RcgGiveViewModel>(Templist);
            OnClickSubmitCommand = new DelegateCommand((d) =>
            {
                string msg;
                // Takes the row from the list control itself, and with nothing selected the
                // command does nothing.
                var item = view.SelList.SelectedItem as RcgGiveViewModel;
                if (item == null)
                {
                    return;
                }
                bool result = memberService.MemberAccountRechargeVerify(item.model, IsAuth(),out msg);
                // A returned message takes precedence over the result: it is shown and the dialog
                // stays open even if verification returned true.
                if (msg!=null)
                {
                    ShowErrMsg(msg);
                    return;
                }
                if (result == false)
                {
                    // A false result without a message falls back to the generic error box.
                    MessageBoxEx.ShowError();
                    return;
                }
                view.DialogResult=true;
            });
        }
        /// <summary>
        /// True unless an item is selected whose IsAuth flag is not "1". For example, no selection
        /// gives true and flag "0" gives false.
        /// </summary>
        public bool IsAuth()
        {
            bool isAuth = true;
            if (SelectItem != null && SelectItem.model.IsAuth != "1")
            {
                isAuth = false;
            }
            return isAuth;
        }

        /// <summary>
        /// Uses the base view model's ShowErr while a view is attached, and the standalone message
        /// box otherwise.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            if (view != null)
            {
                ShowErr(msg);
            }
            else
            {
                MsgBoxEx.ShowErr(msg);
            }
        }

    }
}
