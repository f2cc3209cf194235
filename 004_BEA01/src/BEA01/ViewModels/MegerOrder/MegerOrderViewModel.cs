/*
 * Loads the orders that can be merged for a list of cards and exposes them as a bindable
 * collection. The constructor creates its own BEA01Service and queries it with an anonymous object
 * carrying cardList. It shows a message box if a BnException is thrown.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using BEA01.Iservices;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BEA01.Models.BillOperatorModel;
using BEA01.Views;
using BN_Base.Comm;
using BN_Base.Commands;
using BN_Base.ViewModels;
using MessageBoxDlg;

namespace BEA01.ViewModels.MegerOrder
{
    public class MegerOrderViewModel : BaseViewModel
    {
        private ObservableCollection<MergeOrderModel> sourceMegerOrder;
        private MegerOrderView megerOrderView;
        private IBEA01Service service;

        public MegerOrderViewModel(MegerOrderView view, List<string> cardList)
        {
            this.view = view;
            this.bea01Service = new BEA01Service();
            try
            {
                // A null response or a null orderinfo yields an empty collection; if a BnException
                // is thrown, SourceMegerOrder stays null.
                this.SourceMegerOrder = new ObservableCollection<MergeOrderModel>(this.bea01Service.GetMegeOrderList(new { cardList })?.orderinfo ?? new List<MergeOrderModel>());
            }
            catch (BnException ex)
            {
                MessageBoxDlg.MessageBoxDlg.Show(ex.Message);
            }
        }
        public ObservableCollection<MergeOrderModel> SourceMegerOrder { get => sourceMegerOrder; set => sourceMegerOrder = value; }
        public MegerOrderView view { get => megerOrderView; set => megerOrderView = value; }
        public IBEA01Service bea01Service { get => service; set => service = value; }
    }
}
