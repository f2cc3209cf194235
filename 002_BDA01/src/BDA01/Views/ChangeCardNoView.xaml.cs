/*
 * Code-behind for a dialog built from a card number, a card id and a staff id, which go to its
 * view model together with the window. The new-number field is cleared after the view model is
 * attached. Closing is a two-step handshake: a close request activates the snackbar, and the
 * window closes when the snackbar goes inactive.
 */
namespace BDA01.Views
{
  using System.Windows.Input;
  using BDA01.ViewModels.StaffOperator;

  /// <summary>
  /// ChangeCardNoView.xaml 的交互逻辑
  /// </summary>
  public partial class ChangeCardNoView
  {
    private bool isClosing;

    public ChangeCardNoView(string cardNo, string cardId, string staffId)
    {
      this.InitializeComponent();
      this.DataContext = new ChangeCardNoViewModel(this, cardNo, cardId, staffId);
      // Runs after the DataContext is set, so the new-number field starts empty whatever cardNo
      // was passed in.
      this.newCardNo.Text = string.Empty;
      this.changeCardNoSnackeBar.IsActiveChanged += (o, s) =>
      {
        if (this.changeCardNoSnackeBar.IsActive == false && this.isClosing == true)
        {
          this.isClosing = false;
          this.Close();
        }
      };
    }
    /// <summary>
    /// Only Escape counts; while the snackbar is already active or a close is pending, further
    /// presses do nothing.
    /// </summary>
    private void ThisWindowPreviewKeyDown(object o, KeyEventArgs s)
    {
      if (s.Key == System.Windows.Input.Key.Escape)
      {
        if (this.changeCardNoSnackeBar.IsActive == false && this.isClosing == false)
        {
          this.isClosing = true;
          this.changeCardNoSnackeBar.IsActive = true;
        }
      }
    }

    private void ThisWindowClose(object o, MouseButtonEventArgs s)
    {
      if (this.changeCardNoSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changeCardNoSnackeBar.IsActive = true;
      }
    }

    public void OnCloseWindow()
    {
    }
    private void btnCancelClick(object o, System.Windows.RoutedEventArgs s)
    {
      if (this.changeCardNoSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changeCardNoSnackeBar.IsActive = true;
      }
    }
  }
}
