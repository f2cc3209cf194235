using BN_Base.ViewModels;
using BN_Base.Model.TodaySum;

namespace DRAROTRA.ViewModels
{
  /// <summary>
  /// 매입카드 유형별 합계
  /// </summary>
  public class HandCardTypeCountViewModel : BaseViewModel
  {
    /// <summary>
    /// The default model keeps the getters from throwing when the constructor gets null.
    /// </summary>
    private HandCardTypeCountModel _model = new HandCardTypeCountModel();

    /// <summary>
    /// 모델
    /// </summary>
    public HandCardTypeCountModel model { get { return _model; } set { _model = value; OnPropertyChanged(); } }

    /// <summary>
    /// 이름
    /// </summary>
    public string TypeName { get { return _model.name; } }

    /// <summary>
    /// TotalCount
    /// </summary>
    public int AllCount { get { return _model.allcount; } }

    /// <summary>
    /// 사용
    /// </summary>
    public int UsedCount { get { return _model.usecount; } }

    /// <summary>
    /// 미사용
    /// </summary>
    public int UnUsedCount { get { return _model.unUsedCount; } }

    /// <summary>
    /// 类型编码
    /// </summary>
    public string CardType { get; set; }

    /// <summary>
    /// 类型名称
    /// </summary>
    public string CardTypeName { get { return _model.name; } set { _model.name = value; } }

    /// <summary>
    /// These zero counts are shown until real counts are assigned.
    /// </summary>
    private string _workCardCount = "(0卡(0人))";
    private string _freeCardCount = "(0)";
    private string _shouldArrivedCount = "(0)";
    private string _waitCount = "(0)";
    private string _nearCount = "(0)";

    /// <summary>
    /// 工作中的卡数(人数)
    /// </summary>
    public string WorkCardCount { get { return _workCardCount; } set { _workCardCount = value; OnPropertyChanged(); } }

    /// <summary>
    /// 空闲
    /// </summary>
    public string FreeCardCount { get { return _freeCardCount; } set { _freeCardCount = value; OnPropertyChanged(); } }

    /// <summary>
    /// 派遣
    /// </summary>
    public string ShouldArrivedCount { get { return _shouldArrivedCount; } set { _shouldArrivedCount = value; OnPropertyChanged(); } }

    /// <summary>
    /// 待命
    /// </summary>
    public string WaitCount { get { return _waitCount; } set { _waitCount = value; OnPropertyChanged(); } }

    /// <summary>
    /// 接近13小时
    /// </summary>
    public string NearCount { get { return _nearCount; } set { _nearCount = value; OnPropertyChanged(); } }

    /// <summary>
    /// 생성자
    /// </summary>
    public HandCardTypeCountViewModel(HandCardTypeCountModel model)
    {
      // A null model keeps the default, so every count reads zero.
      if (model != null)
        this.model = model;
    }
  }
}
