/*
 * Represents one selectable option in a tag group, holding its model, checked state and display
 * colours, and toggling itself through a button command. Each toggle follows the owning
 * TagViewModel's MulFlg rule. It then asks the TasteViewModel above, through CheckSelectTag, to
 * recolour every option and rebuild the note.
 */
using System;
using System.Windows;
using BN_Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;

using BCA01.Views;
using BCA01.Models;

using CurrentContext = BCA01.Utils.AppContext;

namespace BCA01.ViewModels
{
    public class SelViewModel : BaseViewModel
    {
        private SelModel model_ = null;
        private Boolean isChecked_ = false;

        /// <summary>
        /// The default white background and black text match what Summary assigns to unchecked
        /// options; checked options get the template colour.
        /// </summary>
        private string backColor_ = "#FFFFFF";
        private string foreColor_ = "#000000";

        private TagViewModel viewModel_ = null;

        public SelModel model
        {
            get { return model_; }
            set { model_ = value; }
        }

        public bool IsChecked
        {
            get { return isChecked_; }
            set { isChecked_ = value; }
        }

        public string BackColor
        {
            get { return backColor_; }
            set { backColor_ = value; }
        }

        public string ForeColor
        {
            get { return foreColor_; }
            set { foreColor_ = value; }
        }

        private TagViewModel viewModel
        {
            get { return viewModel_; }
            set { viewModel_ = value; }
        }

        public DelegateCommand OnClickTasteButtonCommand { get; set; }

        public SelViewModel(TagViewModel tagViewModel, SelModel model)
        {
            viewModel_ = tagViewModel;
            model_ = model;

            // The can-execute predicate always returns true, so the button is never disabled.
            OnClickTasteButtonCommand = new DelegateCommand(ChangeChecked, (obj) => true);
        }

        /// <summary>
        /// Flips IsChecked by the tag's rule and then always calls CheckSelectTag, even when MulFlg
        /// is neither 0 nor 1 and nothing changed.
        /// </summary>
        private void ChangeChecked(object d = null)
        {
            switch (viewModel_.MulFlg)
            {
                #region
                case 1:
                    {
                        IsChecked = !IsChecked;
                    }
                    break;
                // This is single choice. With options A (checked), B and C, clicking B checks B
                // and clears A and C. Clicking an already checked option unchecks it and leaves
                // none checked.
                case 0:
                    {
                        IsChecked = !IsChecked;

                        if (IsChecked)
                        {
                            foreach (var t in viewModel_.SourceSel)
                            {
                                // Options are compared by SelName, so another option with the same
                                // name keeps its state.
                                if (((SelViewModel)t).model.SelName != this.model.SelName)
                                {
                                    ((SelViewModel)t).IsChecked = false;
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
                #endregion
            }

            viewModel_.viewModel.CheckSelectTag();
        }
    }
}
