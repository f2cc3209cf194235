/*
 * Loads the notification list from the BN base service into a bindable collection and builds the
 * print command, both in work queued on the view's dispatcher. Pressing print walks the collection
 * and sets the IsRed flags on selected rows whose guide or special-content fields are empty. It
 * then requires exactly one selected row before it records the print and sends it to the printer.
 * Every message goes to a modal alert owned by the same view.
 */
using BN_Base.Model;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Commands;
using System;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
 
namespace BN_Base.ViewModels
{
    public class NotificationViewModel:BaseViewModel
    {
        private ObservableCollection<NotificationModel> _SourceNotification;
        /// <summary>
        /// The private bnService property is the path every other member uses to reach this
        /// instance.
        /// </summary>
        private IBNBaseService _bnService = new BNBaseService();

        private Views.NotificationView _view = null;

        public ObservableCollection<NotificationModel> SourceNotification
        {
            get
            {
                return _SourceNotification;
            }
            set
            {
                _SourceNotification = value;
                RaisePropertyChanged();
            }
        }
        private IBNBaseService bnService
        {
            get
            {
                return _bnService;
            }
            set
            {
                _bnService = value;
            }
        }
        /// <summary>
        /// The view supplies the dispatcher and takes the enable flags; it is also the owner of
        /// each alert.
        /// </summary>
        public Views.NotificationView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }

        /// <summary>
        /// The view must be assigned before initData, because the queued work reads view.Dispatcher
        /// and writes the view's flags.
        /// </summary>
        public NotificationViewModel(Views.NotificationView view)
        {
            this.view = view;
            initData();

        }
        DelegateCommand _PrintCommand;
        /// <summary>
        /// Stays null until the queued load runs, so the setter raises change notification for
        /// bindings that read it earlier.
        /// </summary>
        public DelegateCommand PrintCommand
        {
            get
            {
                return _PrintCommand;
            }
            set
            {
                _PrintCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void initData()
        {
            Dispatcher dispatcher = view.Dispatcher;
            // BeginInvoke only queues the work, so the constructor returns before any data is
            // loaded.
            dispatcher.BeginInvoke((Action)(() =>
                {
                    BN_Utils.Helpers.UIHelper.ShowLoading();
                    // A null result becomes an empty list, so Count can be checked; with no rows,
                    // the view's flags are left untouched.
                    SourceNotification = new ObservableCollection<NotificationModel>(bnService.GetNotificationList() ?? new List<NotificationModel>());
                    
                    // With at least one notification, printing is enabled and both edit areas are
                    // disabled.
                    if (SourceNotification.Count > 0)
                    {
                        view.CanPrint = true;
                        view.CanguideSituation = false;
                        view.CanSpecialContent = false;
                    }
                    // Can-execute always returns true; the selection count is checked only when
                    // the command runs.
                    PrintCommand = new DelegateCommand((o) => { return true; }, dispatcher,(d) =>
                        {
                            int i = 0;
                            List<NotificationModel> tempPrintList = new List<NotificationModel>();
                            // Deferred until exactly one row is selected: inserts a record for the
                            // list, then builds a printer with the returned id for each item.
                            Action act = () =>
                            {
                                var tempNewId = bnService.InsertIntoTb_NotificationRecord(tempPrintList);
                                foreach (var item in tempPrintList)
                                {
                                    //打印
                                    BN_Utils.PrinterUtils.MyPrinter printer = new BN_Utils.PrinterUtils.MyPrinter(tempNewId);
                                    printer.printNotification(item);
                                }
                            };
                            // The flags are set on every selected row before the count is checked,
                            // so they also stay set when the selection is rejected.
                            foreach (var item in SourceNotification)
                            {
                                if (item.IsSelected)
                                {
                                    i = i + 1;
                                    //若诱导情况未填写
                                    if (item.GuideSituationABC == "" || item.GuideSituationABC == null)
                                    {
                                        item.IsRed_GuideSituationABC = true;
                                    }
                                    if (item.GuideSituation == "" || item.GuideSituation == null)
                                    {
                                        item.IsRed_GuideSituation = true;
                                    }
                                    if (item.SpecialContent == "" || item.SpecialContent == null)
                                    {
                                        item.IsRed_SpecialContent = true;
                                    }
                                    tempPrintList.Add(item);

                                }
                            }
                            // For example, two checked rows give i = 2, which shows the "one
                            // record only" message and skips both the insert and the printing.
                            if (i == 0)
                            {
                                ShowErrMsg("请勾选需要打印的条目!");

                            }
                            else if (i > 1)
                            {
                                ShowErrMsg("只能勾选一条记录!");
                            }
                            else
                            {
                                // An exception from the insert or from printing is caught here,
                                // and the message carries the full exception text.
                                try
                                {
                                    act();
                                    ShowErrMsg("打印成功");
                                }
                                catch (Exception ex)
                                {
                                    ShowErrMsg(String.Format("打印失败！（{0}）", ex.ToString()));
                                }
                            }
                        });
                    // Runs once the command is built; later clicks on print happen outside the
                    // loading indicator.
                    BN_Utils.Helpers.UIHelper.CloseLoading();
                }
            ));
        }

       
        /// <summary>
        /// ShowDialog blocks until the alert closes.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            BN_Base.Views.ErrMsgAlert eview = new Views.ErrMsgAlert();
            eview.ErrMsg.Text = msg;
            eview.Owner = view;
            eview.ShowDialog();
        }

    }
}
