/*
 * Presents one staff service record for display through read-only properties that read the public
 * model field on every access, and offers a print command. Print gathers the record's room, card,
 * item, staff, count, remark, settlement and set-time values into a PrintMessage with action
 * "PrintSignleCard" and sends it on the default messenger. The model field must be assigned before
 * any property is read or the command runs.
 */
using BDA01.IServices;
using BDA01.Messages;
using BN_Base.Messaging;
using BDA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Timers;

namespace BDA01.ViewModels.StaffOperator
{
    public class StaffTodayAmountViewModel
    {
        /// <summary>
        /// Must be set by the creator; the class raises no change notification, so replacing it
        /// does not refresh bound views.
        /// </summary>
        public JSStaffTodayAmountModel model;
        public string RoomNo
        {
            get
            {
                return model.RoomNo;
            }
        }
        public string CardNo
        {
            get
            {
                return this.model.CardNo;
            }
        }
        public string TypeName
        {
            get
            {
                return this.model.TypeName;
            }
        }
        public string ItemName
        {
            get
            {
                return this.model.ItemName;
            }
        }
        /// <summary>
        /// 结算状态
        /// </summary>
        public string SettStatus { get { return this.model.IsPaySettlement; } }
        public int Num
        {
            get
            {
                return this.model.Num;
            }
        }
        /// <summary>
        /// StartTime shows the record's SetTime, and EndTime below shows OutTime.
        /// </summary>
        public string StartTime
        {
            get
            {
                return this.model.SetTime;
            }
        }
        public string EndTime
        {
            get
            {
                return this.model.OutTime;
            }
        }
        public string ServiceTime
        {
            get
            {
                return this.model.ServiceTime;
            }
        }
        private DelegateCommand OnclickPrint;
        public DelegateCommand OnClickPrintCommand
        {
            get
            {
                return this.OnclickPrint;
            }
            set
            {
                this.OnclickPrint = value;
            }
        }
        public StaffTodayAmountViewModel()
        {
            this.OnClickPrintCommand = new DelegateCommand(Print, (o) =>
            {
                return true;
            });
        }

        /// <summary>
        /// Mixes wrapper properties and direct model fields, but both read the same model instance.
        /// </summary>
        private void Print(object o)
        {
            PrintMessage printMessage = new PrintMessage();
            printMessage.RoomCode = this.RoomNo;
            printMessage.CardNo = this.CardNo;
            printMessage.TypeName = this.TypeName;
            printMessage.ItemName = this.ItemName;
            printMessage.AssignStaffId = this.model.AssignStaffID;
            printMessage.AssignStaffNo = this.model.AssignStaffNo;
            printMessage.AssignStaffName = this.model.AssignStaffName;
            printMessage.ServerStaffId = this.model.ServerStaffID;
            printMessage.ServerStaffNo = this.model.ServerStaffNo;
            printMessage.ServerStaffName = this.model.ServerStaffName;
            printMessage.Num = this.model.Num;
            printMessage.Remark = this.model.Remark;
            printMessage.IsPaySettlement = this.model.IsPaySettlement;
            printMessage.SetTime = this.model.SetTime;
            printMessage.Action = "PrintSignleCard";
            Messenger.Default.Send<PrintMessage>(printMessage);
        }
    }
}
