/*
 * Runs the action for one function code against a shared StaffOperatorViewModel whenever the
 * button's command fires. A click dispatches on FuncCode. One code first asks the user to pick a
 * supplementary item in a SelectItemView dialog and, on the single listed choice, passes the
 * command parameter on to the service panel. Two other codes call panel methods directly, and the
 * rest do nothing.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BDA01.Models;
using BDA01.Utils;
using BDA01.Views;
using BN_Utils.Bussiness;
using BN_Utils.DevInfo;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;

namespace BDA01.ViewModels.StaffOperator
{
  public class FuncButtonViewModel : BaseViewModel
  {
    public string FuncName { get; set; }

    public string FuncCode { get; set; }

    public bool IsFuncEnable { get; set; } = true;

    public string ForColor { get; set; }

    public StaffOperatorViewModel viewModel { get; set; }

    public DelegateCommand OnClickFuncCommand { get; set; }

    public FuncButtonViewModel(StaffOperatorViewModel viewModel)
    {
      // The command wraps OnClickFunc, so whatever the view binds as the command parameter arrives
      // there as obj.
      OnClickFuncCommand = new DelegateCommand(OnClickFunc);
      this.viewModel = viewModel;
    }

    public async void OnClickFunc(object obj)
    {
      // The dialog is created on every click, including for codes that never show it.
      var dlg = new SelectItemView();
      switch (FuncCode)
      {
        case ServiceExCodeConst.ALLIN_UIPASS:
          // Only a true result goes further, and the chosen text is matched against the exact
          // option string, so renaming the option requires changing the case label too.
          if (true == dlg.ShowDialog("请选择服务补充项目\n（14-17）周末出行水果", new string[]
           {
                    "周末出行水果包 100",
           }, out string boxChoose1))
          {
            switch (boxChoose1)
            {
              case "周末出行水果包 100":
                // obj is cast to string, so a non-string parameter throws InvalidCastException.
                viewModel.ActServicePanel._1((string)obj);
                break;
            }
          }
          break;  
        case ServiceExCodeConst.SYSTEMCALL_AIRPORT:
          break;
        case ServiceExCodeConst.SYSTEMCALL_TRAIN:
          break;
        case ServiceExCodeConst.SYSTEMCALL_WINE:

          break;
        case ServiceExCodeConst.STAYFOR_BREAKFAST:
          // Stayfor is given the function code itself.
          viewModel.ActServicePanel.Stayfor(FuncCode);
          break;
        case ServiceExCodeConst.SYSTEMCALL_FOOD:
          break;
        case ServiceExCodeConst.SYSTEM_MINIBAR:
          viewModel.ActServicePanel.Slide();
          break;

        case ServiceExCodeConst.FELIXBUS_AIRPORT:
          break;
        case ServiceExCodeConst.FELIXBUS_CITY:
          break;
        case ServiceExCodeConst.FELIXBUS_STATION:
          break;
        case ServiceExCodeConst.FELIXBUS_SUBWAY:
          break;
        case ServiceExCodeConst.DELIFOOD:
          break;
        case ServiceExCodeConst.MANICURE_LADIES:
          break;
        case ServiceExCodeConst.NAIL_GENTS:
          break;
        case ServiceExCodeConst.RENTINGSUIT:
          break;
      }
    }

  }


}
