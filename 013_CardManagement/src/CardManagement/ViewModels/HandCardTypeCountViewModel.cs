using BN_Base.ViewModels;
using BN_Base.Model.TodaySum;

namespace CardManagement.ViewModels
{
  /// <summary>
  /// 매입카드 유형별 합계
  /// </summary>
  public class HandCardTypeCountViewModel : BaseViewModel
  {
    private HandCardTypeCountModel _model = new HandCardTypeCountModel();

    /// <summary>
    /// 모델
    /// </summary>
    public HandCardTypeCountModel model { get { return _model; } set { _model = value; OnPropertyChanged(); } }

    /// <summary>
    /// 이름
    /// </summary>
    public string TypeName { get { return _model.MenuName; } }

    /// <summary>
    /// TotalCount
    /// </summary>
    public int AllCount { get { return _model.TotalCount; } }

    /// <summary>
    /// 사용
    /// </summary>
    public int UsedCount { get { return _model.UsedCount; } }

    /// <summary>
    /// 미사용
    /// </summary>
    public int UnUsedCount { get { return _model.UnUsedCount; } }

    /// <summary>
    /// 생성자
    /// </summary>
    public HandCardTypeCountViewModel(HandCardTypeCountModel model)
    {
      if (model != null)
        this.model = model;
    }
  }
}
