/*
 * Code-behind for a dialog keyed by a staff id and a type id. It shows the staff id, changes the
 * input's Tag for one type id, and passes both ids and the window to its view model. Closing is
 * delayed: Escape, the close control and cancel activate the snackbar, and the window closes once
 * the snackbar goes inactive.
 */
namespace BDA01.Views
{
  using System.Windows.Input;
  using BDA01.ViewModels.StaffOperator;

  /// <summary>
  /// ChangePositionView.xaml 的交互逻辑
  /// </summary>
  public partial class ChangePositionView
  {
    private bool isClosing;

    public ChangePositionView(string staffId, string typeId)
    {
      this.InitializeComponent();
      // Only the exact string PositionTypeId changes the Tag; any other type id keeps whatever Tag
      // the XAML defines.
      if (typeId == "PositionTypeId")
      {
        this.inputText.Tag = "请输入职位";
      }
      this.staffNo.Text = staffId;
      this.DataContext = new ChangePositionViewModel(this, staffId, typeId);
      this.changePositionSnackeBar.IsActiveChanged += (o, s) =>
      {
        // This fires on every activity change, but it closes the window only when the snackbar
        // turns off after a close request.
        if (this.changePositionSnackeBar.IsActive == false && this.isClosing == true)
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
        if (this.changePositionSnackeBar.IsActive == false && this.isClosing == false)
        {
          this.isClosing = true;
          this.changePositionSnackeBar.IsActive = true;
        }
      }
    }

    private void ThisWindowClose(object o, MouseButtonEventArgs s)
    {
      if (this.changePositionSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changePositionSnackeBar.IsActive = true;
      }
    }

    public void OnCloseWindow()
    {
    }

    private void btnCancelClick(object o, System.Windows.RoutedEventArgs s)
    {
      if (this.changePositionSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changePositionSnackeBar.IsActive = true;
      }
    }
  }
}
