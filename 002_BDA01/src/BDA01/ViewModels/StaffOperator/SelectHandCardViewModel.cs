/*
 * Confirms a hand card read for a staff operation. The submit command receives the card number and
 * accepts it at once if it equals CardNo. Otherwise it looks the staff member up through the BAA01
 * service and accepts only a found record whose Psg002 is not "0". On acceptance the view is
 * hidden and handSuccess and handResult are stored on it. Every rejection shows an error box and
 * leaves the view open.
 */
using DRAROTRA.IServices;
using DRAROTRA.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Helpers;
using BDA01.Models;
using System;
using System.Windows;
using BDA01.Views;

namespace BDA01.ViewModels.StaffOperator
{
    public class SelectHandCardViewModel : BaseViewModel
    {

        /// <summary>
        /// Card number accepted on a plain string match, without any service lookup; it is compared
        /// before anything else.
        /// </summary>
        public string CardNo { get; set; }
        public SelectHandCardView view { get; set; }

        private IBAA01Service baa01Service { get; set; }
        /// <summary>
        /// 提交命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }
        public SelectHandCardViewModel(SelectHandCardView view)
        {
            this.view = view;
            this.OnClickSubmitCommand = new DelegateCommand(this.OnClickSubmit);
            this.baa01Service = new DRAROTRA.IServices.BAA01Service.BAA01Service();
        }

        /// <summary>
        /// 确认提交
        /// </summary>
        /// <param name="obj"></param>
        public async void OnClickSubmit(object obj)
        {

            try
            {
                // A missing or empty read shows the prompt to place the hand card on the reader
                // area.
                if (obj == null || string.IsNullOrEmpty(obj.ToString()))
                {
                    MessageBoxHelper.Show(view, "请将手卡放置在读卡区!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                    return;
                }
                if (this.CardNo.Equals(obj.ToString()))
                {
                    if (view != null)
                    {
                        view.Hide();
                        view.handSuccess = true;
                        view.handResult = this.CardNo;
                    }
                    return;
                }

                // Only card numbers that differ from CardNo reach this awaited lookup; a null
                // result means no staff member has that card.
                var staff = await baa01Service.GetStaffByCardNo(obj.ToString());
                if (staff == null)
                {
                    MessageBoxHelper.Show(view, "当前手卡用户不存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                    return;
                }
                // A Psg002 of "0" is rejected with the message that the staff member has left.
                if (staff.Psg002.Equals("0"))
                {
                    MessageBoxHelper.Show(view, "该工作人员离职，您无权执行此操作!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                }
                else
                {
                    if (view != null)
                    {
                        view.Hide();
                        view.handSuccess = true;
                        view.handResult = obj.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
