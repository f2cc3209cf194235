using BN_Base.ViewModels;
using BN_Base.Model.TodaySum;

namespace DRAROTRA.ViewModels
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
    /// 工作中的卡数(人数)
    /// </summary>
    public string WorkCardCount { get; set; } = "(0卡(0人))";

    /// <summary>
    /// 空闲
    /// </summary>
    public string FreeCardCount { get; set; } = "(0)";

    /// <summary>
    /// 派遣
    /// </summary>
    public string ShouldArrivedCount { get; set; } = "(0)";

    /// <summary>
    /// 待命
    /// </summary>
    public string WaitCount { get; set; } = "(0)";

    /// <summary>
    /// 接近13小时
    /// </summary>
    public string NearCount { get; set; } = "(0)";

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
