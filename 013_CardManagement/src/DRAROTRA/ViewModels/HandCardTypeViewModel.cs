/*
 * Represents one card-type menu entry within the parent hand-card view model. Its label comes from
 * the wrapped type model, and HandCardStatus reads and writes that model's code. Selecting the
 * entry awaits the parent's SchHandCommand and passes this instance as the parameter, so the
 * parent can tell which type was chosen.
 */
using System;
using BN_Base.ViewModels;
using DRAROTRA.Models;
using BN_Utils.Common;
using BN_Base.Commands;

namespace DRAROTRA.ViewModels
{
  /// <summary>
  /// 매입카드 메뉴 뷰모델
  /// </summary>
  public class HandCardTypeViewModel : BaseViewModel
  {
    /// <summary>
    /// Created up front so MenuName and the code accessors have a model to read before one is
    /// assigned.
    /// </summary>
    private HardCardTypeModel _HandCardTypeModel = new HardCardTypeModel();

    bool _IsSelected;

    HandCardViewModel _ViewModel;

    /// <summary>
    /// 메뉴 모델
    /// </summary>
    public HardCardTypeModel handCardTypeModel
    {
      get { return _HandCardTypeModel; }
      set
      {
        _HandCardTypeModel = value;
        OnPropertyChanged("");
      }
    }

    /// <summary>
    /// 메뉴명
    /// </summary>
    public string MenuName { get { return _HandCardTypeModel.MenuName; } }

    /// <summary>
    /// 선택여부
    /// </summary>
    public bool IsSelected { get { return _IsSelected; } set { _IsSelected = value; OnPropertyChanged(); } }

    /// <summary>
    /// 타입 선택시 커맨드
    /// </summary>
    public DelegateCommand OnSelectedTypeCommand { get; set; }

    /// <summary>
    /// 뷰모델
    /// </summary>
    public HandCardViewModel viewModel { get { return _ViewModel; } set { _ViewModel = value; OnPropertyChanged(); } }

    /// <summary>
    /// 手牌状态
    /// </summary>
    public string HandCardStatus { get { return _HandCardTypeModel.code; } set { _HandCardTypeModel.code = value; } }

    /// <summary>
    /// 手牌数
    /// </summary>
    public int CardCount { get; set; }

    /// <summary>
    /// 手牌状态名称
    /// </summary>
    public string HandCardStatusName { get { return MenuName; } set { _HandCardTypeModel.name = value; OnPropertyChanged(""); } }

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="viewModel"></param>
    public HandCardTypeViewModel(HandCardViewModel viewModel)
    {
      this.viewModel = viewModel;
      // Wires the selection command to OnSelectedType, which needs the parent stored just before.
      OnSelectedTypeCommand = new DelegateCommand(OnSelectedType);
    }
    /// <summary>
    /// 타입 변경
    /// </summary>
    /// <param name="e"></param>
    private async void OnSelectedType(object e)
    {
      try
      {
        // Without a parent there is no command to run, so selection does nothing.
        if (viewModel == null)
          return;

        // The command is optional: if the parent has none, the selection has no effect.
        if (viewModel.SchHandCommand != null)
          await viewModel.SchHandCommand.Execute(this);
      }
      catch (Exception ex)
      {
        // An exception thrown by the awaited command is shown as an error message rather than
        // propagating.
        MessageWindow.ShowMessage(ex.Message, "E");
      }
      finally
      {
        // Runs on both paths, so the indicator is closed after a completed search and after a
        // failed one.
        MessageWindow.CloseLoadingIndicator();
      }
    }
  }
}
