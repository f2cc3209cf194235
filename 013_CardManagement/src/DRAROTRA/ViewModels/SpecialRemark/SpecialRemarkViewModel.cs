/*
 * Sends a remark change for one card from a kiosk form. The constructor stores the view and card
 * values and creates the IBAA01Service. On submit, the command unlocks the main screen and sends a
 * "change_SpecialCardRemark" request carrying CardNo and Remark. A successful result only ends the
 * busy process. A failed result or an exception goes through ShowErrMsg, which shows the message
 * on the view and then ends the process.
 */
using System;
using System.Windows;
using BN_Base.Commands;
using BN_Base.ViewModels;
using DRAROTRA.IServices;
using DRAROTRA.Models.WebModels;
using BN_Base.Infrastructure;
using BN_Utils;

namespace DRAROTRA.ViewModels.SpecialRemark
{
    /// <summary>
    /// 特別備註
    /// </summary>
    public class SpecialRemarkViewModel : BaseViewModel
    {

        /// <summary>
        /// 在kiosk上的備註
        /// </summary>
        private string remark;
        /// <summary>
        /// 在kiosk上的備註
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        private string cardNo;

        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; }
        }

        private string _cardId;

        public string cardId
        {
            get { return _cardId; }
            set { _cardId = value; }
        }

        private DelegateCommand onSubmitCommand;

        public DelegateCommand OnSubmitCommand
        {
            get { return onSubmitCommand; }
            set { onSubmitCommand = value; }
        }

        /// <summary>
        /// 視圖對象
        /// </summary>
        private DRAROTRA.Views.SpecialRemarkView _view;
        /// <summary>
        /// 視圖對象
        /// </summary>
        public DRAROTRA.Views.SpecialRemarkView view
        {
            get { return _view; }
            set { _view = value; }
        }

        private IBAA01Service _baa01Interface;

        public IBAA01Service baa01Interface
        {
            get { return _baa01Interface; }
            set { _baa01Interface = value; }
        }

        public SpecialRemarkViewModel(DRAROTRA.Views.SpecialRemarkView view, string cardNo, string cardId)
        {
            this.view = view;
            this.cardId = cardId;
            this.cardNo = cardNo;

            this.baa01Interface = ObjectFactoryService.CreateFromAssemblyKey<IBAA01Service>("DRAROTRA");
            OnSubmitCommand = new DelegateCommand(async (e) =>
            {
                // The main screen is unlocked before the request is sent, whatever its outcome.
                App.speScreen.UnLockMainScreen();
                string msg = string.Empty;
                bool isSpecial = false;
                try
                {
                    SpecialCardTypeModel_Request model = CommonService.GetSubmitRegModel<SpecialCardTypeModel_Request>(out msg);
                    model.method_type = "change_SpecialCardRemark";
                    model.card_no = this.CardNo;
                    model.remark = remark;
                    // An exception from building or sending the request is caught below and
                    // reported like a failed result.
                    var result = await baa01Interface.ChangeSpecialCardTypeAsync(model);
                    if (result.result_code)
                    {
                        // This text is never displayed, because only the isSpecial branch shows
                        // msg.
                        msg = "修改特殊卡種成功";
                    }
                    else
                    {
                        if (result.error_name == "not maintain")
                        {
                            msg = "修改特殊卡種時，卡機錯誤";
                        }
                        else
                        {
                            msg = result.error_msg;
                        }
                        isSpecial = true;
                    }
                }
                catch (Exception ex)
                {
                    // The message shown after an exception is whatever msg held at that point.
                    ErrorMsg(ex);
                    isSpecial = true;
                }
                if (isSpecial == true)
                {
                    ShowErrMsg(msg);
                    return;
                }

                FinalViewModel.EndProcess();
            });
        }

        public void ShowErrMsg(string msg)
        {
            // The dialog task is run through AsyncHelper.RunSync before EndProcess is called, so
            // the busy process ends after the message call has returned.
            AsyncHelper.RunSync<MessageBoxResult>(() =>
            {
                return view.ShowMessageAsync(msg, "OK", null);
            });
            FinalViewModel.EndProcess();
        }
    }
}
