/*
 * Backs a dialog for choosing a member type. After Init creates the service, the constructor asks
 * it for the type list and passes a callback that stores the picked type in SelectType and closes
 * with DialogResult true. Each returned entry then gets edit and delete commands on its model, and
 * those models become the bound collection. Editing finishes the same way as picking, while a
 * successful delete closes the dialog without changing SelectType.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using MemberCtrl.Dto;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Utility.Tool.Controls;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    public class SelectTypeViewModel:BaseViewModel
    {
        private ObservableCollection<MemberTypeModel> _sourceMemberType;

        public ObservableCollection<MemberTypeModel> SourceMemberType
        {
            get { return _sourceMemberType; }
            set { _sourceMemberType = value; }
        }

        private MemberTypeModel _selectType;
        public MemberTypeModel SelectType
        {
            get { return _selectType; }
            set { _selectType = value; }
        }

        SelectTypeView _view;
        public SelectTypeView view
        {
            get { return _view; }
            set { _view = value; }
        }

        private IMemberService _memberService;

        private IMemberService memberService
        {
            get { return _memberService; }
            set { _memberService = value; }
        }
        public SelectTypeViewModel(SelectTypeView view)
        {
            // Must run first: memberService is used two lines below and stays null until Init sets
            // it.
            Init();
            this.view = view;
            List<MemberTypeList> list = memberService.MemberTypeSelect(11, (d, o) =>
            {
                var model = d as MemberTypeModel;
                SelectType = model;
                view.DialogResult = true;
            });
            List<MemberTypeModel> Templist = new List<MemberTypeModel>();
            foreach (var o in list)
            {
                // Each lambda captures its own o, so a row's command acts on that row's entry, and
                // d is the command parameter cast to the model.
                o.model.EditCommand = new DelegateCommand((d) =>
                {
                    MemberTypeModel model = d as MemberTypeModel;
                    bool bl = memberService.MemberTypeSelect(o, model,(t) =>
                    {
                        SelectType = t as MemberTypeModel;
                        view.DialogResult=true; 
                    });
                });

                o.model.DeleteCommand = new DelegateCommand((d) =>
                {
                    string errorMessage=string.Empty;
                    // On success the callback sets DialogResult true but leaves SelectType
                    // unchanged, so the caller sees a closed dialog with the earlier selection.
                    var res = memberService.MemberTypeDelete(o,out errorMessage,t =>
                    {
                        view.DialogResult = true;
                    });
                    // On failure the dialog stays open and shows the service's message, inside the
                    // view when one is attached.
                    if (!res)
                    {
                        if (view != null)
                        {
                            ShowErr(errorMessage);
                        }
                        else
                        {
                            MsgBoxEx.ShowErr(errorMessage);
                        }
                    }
                });
                // The model is added after both commands are set, so the bound rows already carry
                // them.
                Templist.Add(o.model); 
            }
            SourceMemberType = new ObservableCollection<MemberTypeModel>(Templist);
        }

        private void Init()
        {
            memberService = new MemberService();
        }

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
