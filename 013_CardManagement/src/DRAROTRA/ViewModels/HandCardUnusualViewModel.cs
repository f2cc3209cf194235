using BN_Base.ViewModels;

namespace DRAROTRA.ViewModels
{
  /// <summary>
  /// 의심카드 건 조회
  /// </summary>
  public class HandCardUnusualViewModel : BaseViewModel
  {
    private string _CardNo;
    private string _Amount;
    private string _StayHours;
    private string _Status;

    /// <summary>
    /// 매입카드번호
    /// </summary>
    public string CardNo { get { return _CardNo; } set { _CardNo = value; OnPropertyChanged(); } }
    /// <summary>
    /// 금액
    /// </summary>
    public string Amount { get { return _Amount; } set { _Amount = value; OnPropertyChanged(); } }
    /// <summary>
    /// 체류시간
    /// </summary>
    public string StayHours { get { return _StayHours; } set { _StayHours = value; OnPropertyChanged(); } }
    /// <summary>
    /// 상태
    /// </summary>
    public string Status { get { return _Status; } set { _Status = value; OnPropertyChanged(); } }
    /// <summary>
    /// 异常名称
    /// </summary>
    public string UnusualName { get; set; }
    /// <summary>
    /// 异常数量
    /// </summary>
    public int UnusualCount { get; set; }
    /// <summary>
    /// Built empty. GetHandCardUnusual sets only UnusualName and UnusualCount, which raise no
    /// change notification, so both are set before the item is added to the collection.
    /// </summary>
    public HandCardUnusualViewModel()
    {
    }
  }
}
