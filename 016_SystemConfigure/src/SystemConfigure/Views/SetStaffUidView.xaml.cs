/*
 * The staff card list page. It fills its grid once, during construction, from the service's card
 * UID list.
 */
using System.Linq;
using System.Windows.Controls;
using BAA00.Services;
using BN_Utils.Models;
using SystemConfigure.ViewModels.SetStaffUid;

namespace SystemConfigure.Views {
    /// <summary>
    /// 员工卡号与卡内码列表 (按卡号排列)
    /// </summary>
    public partial class SetStaffUidView : UserControl {
        public SetStaffUidView() {
            InitializeComponent();
            // Blocks the UI thread until the service call returns, so the page is not finished
            // until the data arrives.
            var cards = new BAA00Service().GetCardUids().GetAwaiter().GetResult();
            // A null result becomes an empty list. Only staff cards are kept, sorted by card
            // number, and each is wrapped in a StaffUidViewModel.
            grid.ItemsSource = (cards ?? new System.Collections.Generic.List<BAA00.Models.CardUidModel>())
                .Where(c => c.CardType == (int)CardTypeENUM.StaffCard)
                .OrderBy(c => c.CardNo)
                .Select(c => new StaffUidViewModel { cardUidModel = c })
                .ToList();
        }
    }
}
