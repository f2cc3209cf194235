/*
 * Window code-behind that builds a ClearCardViewModel for the given card id and ties the hand-card
 * reader's read mode to the window's lifetime. Read mode starts once the window has loaded, with
 * the view model as its target, and stops when the window closes.
 */
using BEA01.ViewModels.BillOperator;
using BEA01.ViewModels.ClearHandCard;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace BEA01.Views
{
    /// <summary>
    ///     ClearCardView.xaml 的交互逻辑
    /// </summary>
    public partial class ClearCardView : Window
    {
        public Dictionary<string, object> handCardInfo { get; set; }
        
        public ClearCardView(string cardId)
        {
            InitializeComponent();
            DataContext = new ClearCardViewModel(this, cardId);
            Loaded += (s, e) => BN_Utils.Utils.HandCard.ActDllHandler.SetReadMode((ClearCardViewModel)DataContext);
            Closed += (s, e) => BN_Utils.Utils.HandCard.ActDllHandler.StopReadMode();
        }

        void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }

        public void OnCloseWindow()
        {
            ((ClearCardViewModel) DataContext).OnCloseWindow(this);
        }

        void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
            // OnCloseWindow runs first so the view model acts while the window is still open;
            // Close then raises Closed, which stops read mode.
            Close();
        }
    }
}
