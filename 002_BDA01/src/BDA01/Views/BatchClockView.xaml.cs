/*
 * Code-behind for a dialog that passes the window itself to its view model and delays closing
 * through a snackbar. Escape, the close control and the cancel button each set isClosing and
 * activate the snackbar. The window closes only after the snackbar reports that it is inactive
 * again, and at that point the flag is reset.
 */
namespace BDA01.Views
{
  using System.Windows.Input;
  using BDA01.ViewModels.BacthClock;

  /// <summary>
  /// BatchClockView.xaml 的交互逻辑
  /// </summary>
  public partial class BatchClockView
  {
    /// <summary>
    /// Stays true from the first close request until the snackbar deactivates and the window
    /// closes, so repeated requests are ignored.
    /// </summary>
    private bool isClosing;

    public BatchClockView()
    {
      this.InitializeComponent();
      this.DataContext = new BatchClockViewModel(this);
      this.batchClockSnackeBar.IsActiveChanged += (o, s) =>
      {
        if (this.batchClockSnackeBar.IsActive == false && this.isClosing == true)
        {
          this.isClosing = false;
          this.Close();
        }
      };
    }
    private void ThisWindowPreviewKeyDown(object o, KeyEventArgs s)
    {
      if (s.Key == System.Windows.Input.Key.Escape)
      {
        if (this.batchClockSnackeBar.IsActive == false && this.isClosing == false)
        {
          this.isClosing = true;
          this.batchClockSnackeBar.IsActive = true;
        }
      }
    }

    private void ThisWindowClose(object o, MouseButtonEventArgs s)
    {
      if (this.batchClockSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.batchClockSnackeBar.IsActive = true;
      }
    }
    private void btnCancelClick(object o, System.Windows.RoutedEventArgs s)
    {
      if (this.batchClockSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.batchClockSnackeBar.IsActive = true;
      }
    }
  }
}
