/*
 * Represents one card status entry that the user can toggle on or off to filter the parent list.
 * The color, name and count it shows are read from the wrapped status model. Clicking the entry
 * flips IsChecked, adds or removes the model's status code in the parent's search filter, then
 * runs the parent grid's search so the list reflects the new selection.
 */
using System;
using BN_Base.Commands;
using BN_Base.ViewModels;
using DRAROTRA.Models;
using BN_Utils.Common;

namespace DRAROTRA.ViewModels
{
  /// <summary>
  /// 매입카드 상태 뷰모적
  /// </summary>
  public class HandCardStatusViewModel : BaseViewModel
  {
    /// <summary>
    /// Created up front so the property getters and the CardCount and HandCardTypeName setters have
    /// a model to use before one is assigned.
    /// </summary>
    HandCardStatusModel _HandCardStatusModel = new HandCardStatusModel();

    string _HandCardStatusName;
    /// <summary>
    /// Starts true, so an entry counts as selected at first, and the first click unchecks it and
    /// removes its code from the filter.
    /// </summary>
    bool _IsChecked = true;
    int _HandCount;
    DelegateCommand _OnClickStatusCommand;

    HandCardViewModel _ViewModel;

    /// <summary>
    /// 매입카드 상태 모델
    /// </summary>
    public HandCardStatusModel handCardStatusModel
    {
      get { return _HandCardStatusModel; }
      set
      {
        _HandCardStatusModel = value;
        OnPropertyChanged("");
      }
    }

    /// <summary>
    /// 매입상태별 색상
    /// </summary>
    public string HandCardStatusColor { get { return _HandCardStatusModel?.Color; } }

    /// <summary>
    /// 매입상태 명
    /// </summary>
    public string HandCardStatusName { get { return _HandCardStatusModel?.StatusName; } }

    /// <summary>
    /// 매입상태 개수
    /// </summary>
    public string HandCardStatusCount { get { return _HandCardStatusModel?.Count; } set { _HandCardStatusModel.Count = value; OnPropertyChanged(); } }

    /// <summary>
    /// 매입상태 선택여부(체크박스)
    /// </summary>
    public bool IsChecked { get { return _IsChecked; } set { _IsChecked = value; OnPropertyChanged(); } }

    /// <summary>
    /// 매입건 개수
    /// </summary>
    public int handCount { get { return _HandCount; } set { _HandCount = value; OnPropertyChanged(); } }

    /// <summary>
    /// 상태별 클릭 커맨드
    /// </summary>
    public DelegateCommand OnClickStatusCommand { get { return _OnClickStatusCommand; } set { _OnClickStatusCommand = value; OnPropertyChanged(); } }

    /// <summary>
    /// 부모 뷰모델
    /// </summary>
    public HandCardViewModel viewModel { get { return _ViewModel; } set { _ViewModel = value; OnPropertyChanged(); } }

    /// <summary>
    /// 手牌类型
    /// </summary>
    public string HandCardType { get { return _HandCardStatusModel.StatusCode; } set { _HandCardStatusModel.StatusCode = value; } }

    /// <summary>
    /// 手牌数
    /// </summary>
    public int CardCount { get { return handCount; } set { handCount = value; HandCardStatusCount = value.ToString(); } }

    /// <summary>
    /// 手牌类型名称
    /// </summary>
    public string HandCardTypeName { get { return HandCardStatusName; } set { _HandCardStatusModel.StatusName = value; OnPropertyChanged(""); } }

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="viewModel"></param>
    public HandCardStatusViewModel(HandCardViewModel viewModel)
    {
      // The parent is stored before the command is created, because the click handler reads the
      // filter and grid through it.
      this.viewModel = viewModel;
      OnClickStatusCommand = new DelegateCommand(OnClickStatusFunc);
    }
    /// <summary>
    /// 상태별 클릭시 상태별 데이터 조회
    /// </summary>
    /// <param name="obj"></param>
    public async void OnClickStatusFunc(object obj)
    {
      try
      {
        // Toggled first, because the branch below uses the new state. Going from true to false
        // removes the code, and going from false to true adds it.
        IsChecked = !IsChecked;

        // The filter is created on demand, so the first click works even if the parent has not
        // built one yet.
        if (viewModel.schHandCardFilter == null)
        {
          viewModel.schHandCardFilter = new HandCardFilterModel();
        }

        if (IsChecked)
        {
          viewModel.schHandCardFilter.CardStatusList.Add(handCardStatusModel.StatusCode);
        }
        else
        {
          viewModel.schHandCardFilter.CardStatusList.Remove(handCardStatusModel.StatusCode);
        }

        // Runs only after the list is updated, so the search uses the changed status codes.
        viewModel.HandCardGridViewModel.SearchCommand.Execute(null);
      }
      catch (Exception ex)
      {
        MessageWindow.ShowMessage(ex.Message, "E");
      }
      finally
      {
        // Placed in finally so the indicator is closed both after a normal search and after an
        // error message.
        MessageWindow.CloseLoadingIndicator();
      }
    }
  }
}
