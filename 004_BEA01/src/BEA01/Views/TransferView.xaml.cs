/*
 * A transfer window that shows the chosen hand-held bills and hands off to the next page. The
 * constructor prints one line per bill and binds TransferViewModel to the same list. Closing reads
 * the logged-in operator ID and the current page's form data. If that operator has selectable
 * items, the check state is set and the flow advances before the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using BEA01.ViewModels.BillOperator;
using BEA01.Models;
using BN_Base;


using Utility.Tool.Controls;


namespace BEA01.Views {
    public partial class TransferView : Window {
        public TransferView(List<HandCardBillDetaiViewModel> handBillList) {


            InitializeComponent();

            transferSnackeBar.Hidden += (d, e) => {
                Snackbar snack = d as Snackbar;
                snack.Message.Content = string.Empty;
            };

            txtHandCard.Text = "";
            // A null list leaves the text box empty. Otherwise each bill adds "bankType serialNo
            // quantity" followed by CRLF, while its kind goes only to the console.
            if (handBillList != null) {
                foreach (var item in handBillList) {
                    Console.WriteLine("");
                    Console.WriteLine(item.kind);
                    Console.WriteLine("");
                    txtHandCard.Text += string.Format("{0} {1} {2}\r\n", item.bankType, item.serialNo, item.quantity);
                }
            }

            //以最小化再啟開啟時設為最上方 
            Activated += (d, e) => {
                Topmost = true;
                Topmost = false;
            };

            DataContext = new BEA01.ViewModels.Transfer.TransferViewModel(this, handBillList);
        }

        public void OnCloseWindow() {
            var req = ShareViewModel.getInstance().AuthLoginModel.req;
            FormData<ViewModelBase> formData = PageDataUtil.getPageData();
            // The direct cast throws InvalidCastException if the current page data is not a
            // BillOperatorTransferChoiceViewModel.
            BillOperatorTransferChoiceViewModel viewModel = (BillOperatorTransferChoiceViewModel) formData.data;

            // With no items for this operator the method returns early and the window stays open.
            // Otherwise the state is set to Check before goNext, so the next page receives the
            // checked form data.
            if (viewModel.getItems(req.OPERATOR_ID).Count == 0) {
                MessageBox.Show("尚未選擇可交易的手持鈔卷");
                return;
            } else {
                viewModel.checkState.setCurrCheckState(CheckState.Check);
                PageNextUtil.goNext(formData);
            }

            Close();
        }

        /// <summary>
        /// The back button runs the same check-and-advance path as OnCloseWindow rather than simply
        /// closing.
        /// </summary>
        private void ombBack_Click(object sender, RoutedEventArgs e) {
            OnCloseWindow();
        }
    }
}
