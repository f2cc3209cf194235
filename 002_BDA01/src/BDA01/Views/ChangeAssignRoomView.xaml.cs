/*
 * Code-behind for a dialog built from a staff id and an order id, which go to its view model along
 * with the window. newRoomNo stores its value and also copies it into the NewRoomNo text element,
 * and SnackMsg replaces the message text. A close request from Escape, the close control or cancel
 * first activates the snackbar. The window closes only when the snackbar becomes inactive while
 * isClosing is set.
 */
namespace BDA01.Views
{
  using System.Windows;
  using System.Windows.Input;
  using BDA01.ViewModels.StaffOperator;
  using Utility.Tool.Controls;
  using MaterialDesignThemes.Wpf;

  /// <summary>
  /// ChangeAssignRoomView.xaml 的交互逻辑
  /// </summary>
  public partial class ChangeAssignRoomView
  {
    /// <summary>
    /// Backing value for newRoomNo. The text element changes only through the property setter, so
    /// writing this field directly would leave the display out of date.
    /// </summary>
    private string newRoomNoValue;
    private bool isClosing;

    public ChangeAssignRoomView(string staffId, string orderId)
    {
      this.InitializeComponent();
      this.DataContext = new ChangeAssignRoomViewModel(this, staffId, orderId);
      this.changeAssignRoomSnackeBar.IsActiveChanged += (o, s) =>
      {
        if (this.changeAssignRoomSnackeBar.IsActive == false && this.isClosing == true)
        {
          this.isClosing = false;
          this.Close();
        }
      };
    }
    public string newRoomNo
    {
      get { return this.newRoomNoValue; }
      set
      {
        this.newRoomNoValue = value;
        // Keeps the visible text in step with the stored value on every assignment, including
        // null.
        this.NewRoomNo.Text = value;
      }
    }
    private void ThisWindowPreviewKeyDown(object o, KeyEventArgs s)
    {
      if (s.Key == System.Windows.Input.Key.Escape)
      {
        if (this.changeAssignRoomSnackeBar.IsActive == false && this.isClosing == false)
        {
          this.isClosing = true;
          this.changeAssignRoomSnackeBar.IsActive = true;
        }
      }
    }

    private void ThisWindowClose(object o, MouseButtonEventArgs s)
    {
      if (this.changeAssignRoomSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changeAssignRoomSnackeBar.IsActive = true;
      }
    }
    private void btnCancelClick(object o, System.Windows.RoutedEventArgs s)
    {
      if (this.changeAssignRoomSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changeAssignRoomSnackeBar.IsActive = true;
      }
    }

    /// <summary>
    /// The body is empty, so calling this has no effect on the window.
    /// </summary>
    public void OnCloseWindow()
    {
    }

    /// <summary>
    /// 遮罩层覆盖的窗口
    /// </summary>
    public Window WindowInfo => this;

    /// <summary>
    /// 提示条
    /// </summary>
    public void SnackMsg(string msg)
    {
      this.msgText.Text = msg;
    }
  }
}
