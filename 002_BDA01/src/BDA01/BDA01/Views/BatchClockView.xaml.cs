namespace BDA01.Views
{
  using System.Linq;
  using System.Windows.Input;
  using BDA01.IServices;
  using BDA01.ViewModels.BacthClock;
  using BN_Base.Comm;

  /// <summary>
  /// BatchClockView.xaml 的交互逻辑
  /// </summary>
  public partial class BatchClockView
  {
    private bool isClosing;

    public BatchClockView()
    {
      this.InitializeComponent();
      this.operType.ItemsSource = BDA01ServiceExtensions.BatchClockTypes;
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
    /// <summary>
    /// 提交: 对输入的工号 (逗号或空格分隔) 执行选中的批量操作
    /// </summary>
    private void btnSubmitClick(object o, System.Windows.RoutedEventArgs s)
    {
      if (!(this.operType.SelectedItem is OperTypeViewModel type))
      {
        this.resultText.Text = ("请选择操作");
        return;
      }
      try
      {
        new IServices.BDA01Service.BDA01Service().BatchClock(type.type, this.staffNo.Text.Split(new[] { ',', '，', ' ' }, System.StringSplitOptions.RemoveEmptyEntries).ToList());
        this.resultText.Text = (type.typeName + "完成");
      }
      catch (BnException ex)
      {
        this.resultText.Text = (ex.Message);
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
