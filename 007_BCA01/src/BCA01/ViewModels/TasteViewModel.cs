/*
 * Supports the taste selection view for one item. It loads the taste types for the current store
 * and each type's options from the service into TagViewModels. It colours each option by its
 * checked state and joins the checked option names into a note shown in the view. Loading runs on
 * a background task, routes every UI change through the dispatcher, and is bracketed by
 * BeginLoading and EndLoading. Option clicks flow from SelViewModel to CheckSelectTag, which warns
 * about an empty tag and then calls Summary, the same method bound to the submit command.
 */
using System;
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
    public class TasteViewModel : BaseViewModel
    {
        private ObservableCollection<TagViewModel> sourceTasteType_ = new ObservableCollection<TagViewModel>();

        private string itemName_ = "";
        private string itemImg_ = "";
        private double itemPrice_ = 0;
        private string note_ = "";

        private TasteView view_ = null;
        private IBCA01Service service_ { get; set; }

        public ObservableCollection<TagViewModel> SourceTasteType
        {
            get { return sourceTasteType_; }
            set { sourceTasteType_ = value; }
        }

        public string ItemName
        {
            get { return itemName_; }
            set { itemName_ = value; }
        }

        public string ItemImg
        {
            get { return itemImg_; }
            set { itemImg_ = value; }
        }

        public double ItemPrice
        {
            get { return itemPrice_; }
            set { itemPrice_ = value; }
        }

        public string Note
        {
            get { return note_; }
            set { note_ = value; }
        }

        public TasteView view
        {
            get { return view_; }
            set { view_ = value; ; }
        }

        public DelegateCommand OnClickSubmitCommand { get; set; }

        /// <summary>
        /// itemId is used only to fetch each tag's options; the name, image and price are stored
        /// for display.
        /// </summary>
        public TasteViewModel(TasteView view, string itemId, string itemName, string itemImg, double itemPrice)
        {
            view_ = view;
            itemName_ = itemName;
            itemImg_ = itemImg;
            itemPrice_ = itemPrice;

            OnClickSubmitCommand = new DelegateCommand(Summary, (obj) => true);

            if (null == service_)
                service_ = new BCA01.IService.BCA01Service.BCA01Service();

            // The constructor returns at once, and tags appear one by one as they load.
            Task.Factory.StartNew(() =>
            {
                #region
                try
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        view_.BeginLoading();
                    }));

                    // Service calls run on the background thread; only UI updates go through the
                    // dispatcher.
                    var tasteType = service_.GetTasteType(CurrentContext.Current.StoreId);

                    foreach (var t in tasteType)
                    {
                        // Each TagViewModel fills its own options on a further task, so some
                        // options may not exist yet when Summary runs below.
                        var tag = new TagViewModel(this, service_.GetSels(t.TagNum, itemId));
                        tag.TagName = t.TagName;
                        tag.MulFlg = t.MulFlg;
                        Application.Current.Dispatcher.Invoke((Action)(() => this.sourceTasteType_.Add(tag)));
                    }
                    // Gives any options already present their initial colours and builds the first
                    // note.
                    Summary();

                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        if (view_ == null)
                            return;

                        view_.EndLoading();
                    }));
                }
                catch (Exception ex)
                {
                    // Loading is ended on failure as well, so the view does not stay in its
                    // loading state.
                    logger.Error("TasteViewModel Init error " + ex.StackTrace);
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        if (view_ != null)
                            view_.EndLoading();
                    }));
                }
                #endregion
            }).ContinueWith((pre) =>
            {
                #region
                try
                {
                    if (pre.IsFaulted)
                    {
                        logger.Error("Task TasteViewModel init error " + pre.Exception.StackTrace);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Task TasteViewModel init error " + ex.StackTrace);
                }
                #endregion
            });
        }

        /// <summary>
        /// Makes two dispatcher passes: the first recolours every option and the second rebuilds
        /// the note. When called from the UI thread, Dispatcher.Invoke runs each delegate directly.
        /// </summary>
        private void Summary(Object d = null)
        {
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
            foreach (var t in sourceTasteType_)
            {
                foreach (var t1 in t.SourceSel)
                {
                    if (t1.IsChecked)
                    {
                        t1.BackColor = CurrentContext.Current.TemplateColor;
                        t1.ForeColor = "#FFFFFF";
                    }
                    else
                    {
                        t1.BackColor = "#FFFFFF";
                        t1.ForeColor = "#000000";
                    }
                }
            }
            }));

            // Each checked name is followed by a space, and each tag with at least one checked
            // option ends with a full-width semicolon. For example, three tags with A and B
            // checked, none checked, and C checked give "A B ；C ；".
            String summaryNote = "";

            this.Note = "";
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                this.Note = "";

                foreach (var t in sourceTasteType_)
                {
                    int selCnt = 0;

                    foreach (var t1 in t.SourceSel)
                    {
                        if (t1.IsChecked)
                        {
                            summaryNote += t1.model.SelName + " ";
                            selCnt++;
                        }
                    }

                    if (selCnt > 0)
                        summaryNote += "；";
                }
               
                this.Note = summaryNote;
                // The note is also copied into the view's storeIdTextBox, which requires view_ to
                // be set.
                this.view_.storeIdTextBox.Text = this.Note;
            }));
        }

        /// <summary>
        /// Stops at the first tag with no options and shows a message naming it. It still rebuilds
        /// the summary either way.
        /// </summary>
        public void CheckSelectTag()
        {
            foreach (var t in sourceTasteType_)
            {
                if (t.SourceSel.Count == 0)
                {
                    try
                    {
                        ((Action<string>)((d) =>
                        {
                            MessageBox.Show("【" + d + "】口味均不可选", "提示");
                        }))(t.TagName);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("TasteViewModel CheckSelectTag error " + ex.StackTrace);
                    }
                    break;
                }
            }

            Summary();
        }

        #region HelperFunc
        private void ShowMessage(string d)
        {
            if (this.view_ == null)
                return;

            try
            {
                ((Action<string>)((e) =>
                {
                }))(d);
            }
            catch (Exception ex)
            {
                logger.Error("TasteViewModel ShowMessage error " + ex.StackTrace);
            }
        }
        #endregion
    }
}
