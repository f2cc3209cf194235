/*
 * Holds one taste tag: its name, its MulFlg selection rule and the observable list of SelViewModel
 * options, with a link back to the owning TasteViewModel. The constructor starts filling the list
 * on a background task. SourceSel may therefore still be empty or partial when the constructor
 * returns and when callers such as CheckSelectTag read it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BN_Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;

using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BCA01.Views;
using BCA01.Models;

using BCA01.IService;
using CurrentContext = BCA01.Utils.AppContext;
using logger = BN_Utils.LogHelper;
namespace BCA01.ViewModels
{
    public class TagViewModel : BaseViewModel
    {
        private string tagName_ = "";
        /// <summary>
        /// SelViewModel.ChangeChecked reads this value: 1 lets options toggle independently, 0
        /// keeps at most one checked, and any other value changes nothing.
        /// </summary>
        private int mulFlg_ = 0;
        private ObservableCollection<SelViewModel> sourceSel_ = new ObservableCollection<SelViewModel>();

        private TasteViewModel viewModel_ = null;

        public string TagName
        {
            get { return tagName_; }
            set { tagName_ = value; }
        }

        public int MulFlg
        {
            get { return mulFlg_; }
            set { mulFlg_ = value; }
        }

        public ObservableCollection<SelViewModel> SourceSel
        {
            get { return sourceSel_; }
            set { sourceSel_ = value; }
        }

        public TasteViewModel viewModel
        {
            get { return viewModel_; }
            set { viewModel_ = value; }
        }

        public TagViewModel(TasteViewModel viewModel, System.Collections.Generic.List<BCA01.Models.SelModel> sels)
        {
            viewModel_ = viewModel;

            LoadSel(sels);
        }

        private void LoadSel(System.Collections.Generic.List<BCA01.Models.SelModel> d)
        {
            // The loop runs off the UI thread. Each SelViewModel is created and added through
            // Dispatcher.Invoke because a WPF-bound ObservableCollection must be changed on its
            // dispatcher thread.
            Task.Factory.StartNew(() =>
                    {
                        #region
                        // Any failure, including a null list, is logged and stops the loop;
                        // options already added stay in the list.
                        try
                        {
                            foreach (var t in d)
                            {
                                Application.Current.Dispatcher.Invoke((Action)(() =>
                                {
                                    SelViewModel sel = new SelViewModel(this, t);

                                    this.sourceSel_.Add(sel);
                                }));
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("TagViewModel LoadSel error " + ex.StackTrace);
                        }
                        #endregion
                    }).ContinueWith((pre) =>
                    {
                        #region
                        try
                        {
                            // Logs the task's exception if the task itself ended in a faulted
                            // state.
                            if (pre.IsFaulted) logger.Error("Task TagViewModel PullSel error " + pre.Exception.StackTrace);
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Task TagViewModel PullSel error " + ex.StackTrace);
                        }
                        #endregion
                    });
        }
    }
}
