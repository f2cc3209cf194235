/*
 * Handles a card entry panel bound to an OpenRoom2ViewModel. Shortly after creation it moves focus
 * to the card box. Key filtering lets only digit keys, or keys whose name contains Control, reach
 * that box. Text changes clear the error state, and an empty number resets the background to
 * white. Tab or Enter hands the entered number to the view model's card query.
 */
using BBA01.ViewModels.OpenRoom2;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// MassRoomView.xaml 的交互逻辑
    /// </summary>
    public partial class MassRoomView : UserControl
    {
        public MassRoomView(OpenRoom2ViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // Focus is requested after a wait of 50 through Utility.WaitRun, because the control
            // is not yet shown while the constructor runs.
            Utility.WaitRun(50, GetMassInputCardFocus);

        }

        public void GetMassInputCardFocus()
        {
            try
            {
                // Focusing is skipped when the panel is hidden, so a delayed call cannot pull
                // focus to an invisible box.
                if (this.IsVisible == true)
                {
                    massInputCard.Focus();
                }
            }
            catch
            {

            }
        }

        private void massInputCard_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key names such as LeftCtrl's enum value LeftCtrl do not match, but any key name
            // containing Control passes unfiltered.
            if (e.Key.ToString().Contains("Control"))
            {
                return;
            }
            // Every other key that SysChecked.IsNumber rejects is marked handled and never reaches
            // the text box.
            if (!SysChecked.IsNumber(e.Key.ToString()))
            {
                e.Handled = true;
                return;
            }
        }

        private void massInputCard_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The cast relies on DataContext still being the OpenRoom2ViewModel set in the
            // constructor.
            OpenRoom2ViewModel viewModel = this.DataContext as OpenRoom2ViewModel;
            viewModel.massErrorVisible = Visibility.Collapsed;
            if (string.IsNullOrWhiteSpace(viewModel.massCardNumber))
            {
                massInputCard.Background = Brushes.White;
            }
        }

        private void massInputCard_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = false;
        }


        private void massInputCard_PreviewKeyDown_1(object sender, KeyEventArgs e)
        {
            // Marking Tab or Enter handled keeps focus from moving on before the view model runs
            // its query.
            if (e.Key == Key.Tab || e.Key == Key.Enter)
            {
                e.Handled = true;
                (this.DataContext as OpenRoom2ViewModel).MassCardInputOverBaseInfoQuery();
            }
        }
    }
}
