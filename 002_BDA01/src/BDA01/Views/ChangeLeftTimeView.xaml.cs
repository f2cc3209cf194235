/*
 * Code-behind for a dialog that stores a times count and passes it to its view model along with a
 * newly created BDA01Service. It also keeps a changeType value. Both properties are plain stores
 * and do not touch the UI. A close request activates the snackbar first, and the window closes
 * when the snackbar becomes inactive while isClosing is set.
 */
namespace BDA01.Views
{
  using System.Windows.Input;
  using BDA01.ViewModels.StaffOperator;

  /// <summary>
  /// ChangeLeftTimeView.xaml 的交互逻辑
  /// </summary>
  public partial class ChangeLeftTimeView
  {
    private int changeTypeValue;
    private int timesValue;
    private bool isClosing;

    public ChangeLeftTimeView(int times)
    {
      this.InitializeComponent();
      // Set before the view model is created, so times already holds the constructor value when
      // the view model is built.
      this.times = times;
      // Each window gets its own service instance, which the object initializer assigns right
      // after the view model constructor runs.
      this.DataContext = new ChangeLeftTimeViewModel(this, times) { bda01Service = new IServices.BDA01Service.BDA01Service() };
      this.changeLeftTimeSnackeBar.IsActiveChanged += (o, s) =>
      {
        if (this.changeLeftTimeSnackeBar.IsActive == false && this.isClosing == true)
        {
          this.isClosing = false;
          this.Close();
        }
      };
    }
    public int changeType
    {
      get { return this.changeTypeValue; }
      set
      {
        this.changeTypeValue = value;
      }
    }
    public int times
    {
      get { return this.timesValue; }
      set
      {
        this.timesValue = value;
      }
    }
    private void ThisWindowPreviewKeyDown(object o, KeyEventArgs s)
    {
      if (s.Key == System.Windows.Input.Key.Escape)
      {
        if (this.changeLeftTimeSnackeBar.IsActive == false && this.isClosing == false)
        {
          this.isClosing = true;
          this.changeLeftTimeSnackeBar.IsActive = true;
        }
      }
    }

    private void ThisWindowClose(object o, MouseButtonEventArgs s)
    {
      if (this.changeLeftTimeSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changeLeftTimeSnackeBar.IsActive = true;
      }
    }

    public void OnCloseWindow()
    {
    }
    private void btnCancelClick(object o, System.Windows.RoutedEventArgs s)
    {
      if (this.changeLeftTimeSnackeBar.IsActive == false && this.isClosing == false)
      {
        this.isClosing = true;
        this.changeLeftTimeSnackeBar.IsActive = true;
      }
    }
  }
}
