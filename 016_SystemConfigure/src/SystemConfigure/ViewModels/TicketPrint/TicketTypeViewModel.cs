/*
 * Wraps one ticket type record for the printer settings list and prints it on command. Records
 * with lx 2 go to local print helpers, and all other records post ticket/printTicket to the server
 * with the record's Id. The status text is fixed, and Date reads the current time on every access.
 */
using System.Collections.Generic;
using BN_Base;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using SystemConfigure.Models;

namespace SystemConfigure.ViewModels.TicketPrint {
    public class TicketTypeViewModel : BaseViewModel {
        private TicketTypeModel _model;
        private TicketPrintViewModel _vm;
        public DelegateCommand OnPrintCommand { get; set; }

        public TicketTypeModel model {
            get => _model;
            set {
                _model = value;
                RaisePropertyChanged();
            }
        }

        public string StatusVal {
            get => "打印机已连接";
        }

        public string Date
        {
            get
            {
                return TimeUtils.getCurrentTimeStr();
            }
        }

        private TicketPrintViewModel ParentViewModel {
            get => _vm;
            set => _vm = value;
        }

        public TicketTypeViewModel(TicketPrintViewModel vm, TicketTypeModel m) {
            _vm = vm;
            _model = m;
            OnPrintCommand = new DelegateCommand(OnPrint, o => true);
            bind();
        }

        /// <summary>
        /// For lx 2, one fixed Id gets a test print of the unpaid ticket at the paper size from
        /// TicketPrintHelper; any other Id is passed to PrintHelper.TransferWantPrintContent with
        /// 0.
        /// </summary>
        private async void OnPrint(object d) {
            if (model.lx == 2)
            {
                switch (model.Id)
                {
                    case "a7c0f1d511f0467eb0a246e156ba5b27":
                        string paperSize=TicketPrintHelper.GetPrintPaperSize();

                        ServiceProvider.Instance.BNPrintService.GetUnpaidTicketTest(paperSize);
                        break;
                    default:
                        PrintHelper.TransferWantPrintContent(model.Id, 0);
                        break;
                }

            } else
            {
                // Sends only the record's Id; the server decides what to print.
                LoadFormModel formModel = new LoadFormModel("ticket/printTicket",
                    new Dictionary<string, string> {
                               {"id", model.Id }
                          }); ;
                Complex complex = new Complex(new List<BN_Base.IStates.Status> { new LoadingStatus("Post", formModel) });
                change(complex);
            }
        }

        /// <summary>
        /// Runs once from the constructor; an lx of 0 forces isPrint to false, and later changes to
        /// the model are not checked again.
        /// </summary>
        private void bind() {
            int sIndex = model.lx;
            if (sIndex == 0)
                model.isPrint = false;
        }
    }
}
