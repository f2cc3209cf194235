/*
 * Represents one operator button for a hand card: its label, tooltip and a parameter naming a
 * CardFuncType. A click is routed by that name to the owning HandDetailViewModel, either to change
 * the card status with a numeric type code or to open the card's bill. The Timeout button asks for
 * confirmation and a reviewer unless the "HandCar" setting is on.
 */
using DRAROTRA.Enums;
using BN_Base.ViewModels;
using System;
using System.Linq;
using BN_Base.Commands;
using System.Windows;

namespace DRAROTRA.ViewModels.HandOperator
{
  /// <summary>
  /// 操作功能
  /// </summary>
  public class OperatorFuncViewModel : BaseViewModel
  {
    private string _funcName;
    public string FuncName
    {
      get
      {
        return _funcName;
      }
      set
      {
        _funcName = value;
        RaisePropertyChanged("FuncName");
      }
    }

    /// <summary>
    /// Holds a CardFuncType name as set by InitOperatorBututon; OnClickOperatorButton matches it
    /// with nameof.
    /// </summary>
    private string _paramter;
    public string Paramter
    {
      get
      {
        return _paramter;
      }
      set
      {
        _paramter = value;
        RaisePropertyChanged("Paramter");
      }
    }

    private string _tip;
    public string Tip
    {
      get
      {
        return _tip;
      }
      set
      {
        _tip = value;
        RaisePropertyChanged("Tip");
      }
    }


    private DelegateCommand _OnClickOperatorButtonCommand;
    public DelegateCommand OnClickOperatorButtonCommand
    {
      get
      {
        return _OnClickOperatorButtonCommand;
      }
      set
      {
        _OnClickOperatorButtonCommand = value;
        RaisePropertyChanged("OnClickOperatorButtonCommand");
      }
    }

    /// <summary>
    /// Owning detail view model that receives status changes and open requests.
    /// </summary>
    private HandDetailViewModel viewModel { get; set; }

    public OperatorFuncViewModel(HandDetailViewModel viewModel)
    {
      this.viewModel = viewModel;
      OnClickOperatorButtonCommand = new DelegateCommand(OnClickOperatorButton);
    }

    private void OnClickOperatorButton(object e)
    {
      switch (this.Paramter)
      {
        // Hand sends status type 1.
        case nameof(CardFuncType.Hand): //手牌

          //手牌车变化手牌状态
          viewModel.ChangeStatus(this.viewModel.model.CardNo, 1);

          break;
        // Goon sends status type 7.
        case nameof(CardFuncType.Goon):

          //手牌车变化手牌状态
          viewModel.ChangeStatus(this.viewModel.model.CardNo, 7);


          break;
        case nameof(CardFuncType.Timeout):  //超时

          // With "HandCar" on, Timeout sends type 4 with no staff; otherwise it confirms, then
          // asks for a reviewer.
          if(FunAppSetting("HandCar"))
          {
            //手牌车变化手牌状态
            viewModel.ChangeStatus(this.viewModel.model.CardNo, 4);

          }
          else
          {
            //弹出抽单窗体
            var topWindow = Application.Current.Windows
              .OfType<Window>().Where(x => x.IsActive).FirstOrDefault();
            // Answering No ends the click with no status change.
            var result = MessageBox.Show("时间间隔必须大于1分钟,可选择指定人员当审核人", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if(result)
            {
              //都审批参照UC023手牌抽单窗体
              //指定审核人 (员工查询)
              var dlg = new BN_Base.Views.StaffSearchView("审核人");
              // The owner is the first window that was active at click time; with none, the picker
              // opens unowned.
              if(topWindow != null)
              {
                dlg.Owner = topWindow;
              }

              // Only a dialog result of true sends the picked staffId; cancel or close skips the
              // change.
              if (dlg.ShowDialog() == true)
              {
                //手牌变化手牌状态 (审核人)
                viewModel.ChangeStatus(this.viewModel.model.CardNo, 4, dlg.staffId);
              }
            }
          }


          break;
        case nameof(CardFuncType.Detail):  //详细

          // Opens the bill dialog for the card number.
          viewModel.OpenHandCard(this.viewModel.model.CardNo);

          break;
        // Unknown parameter values do nothing.
        default:
          break;
      }
    }


  }
}
