/*
 * Wraps a JSOnWaitingModel for display, exposing its fields as read-only pass-through properties.
 * It also derives the required and elapsed-over waiting times in minutes from the model.
 */
using BDA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;

namespace BDA01.ViewModels.StaffOperator
{
  public class JSOnWaitingViewModel : BaseViewModel
  {

    public JSOnWaitingModel model { get; set; }

    public string RoomNo => model.RoomNo;
    public string CardNo => model.CardNo;
    public string StaffNo => model.StaffNo;
    public string ItemName => model.ItemName;
    public string ServiceType => model.ServiceType;
    public string CreateTime  => model.CreateTime;
    public double NeedWaitingTime => Math.Round(model.WaitingTime, 2);
    /// <summary>
    /// Minutes since CreateTime minus the required wait. For example, an order created 30 minutes
    /// ago with a 20-minute wait gives 10, and a negative result means the wait has not finished. A
    /// disabled model gives 0, and a CreateTime that Convert.ToDateTime cannot parse throws
    /// FormatException.
    /// </summary>
    public double HaveWaitingTime => Math.Round(model.IsEnable ? (DateTime.Now - Convert.ToDateTime(CreateTime)).TotalMinutes - NeedWaitingTime : 0, 2);
    public string PushNo => model.PushNo;

    public DelegateCommand OnCancelOrderCommand { get; set; }
    public StaffOperatorViewModel viewModel { get; set; }

    public JSOnWaitingViewModel(StaffOperatorViewModel viewModel, JSOnWaitingModel model)
    {
      OnCancelOrderCommand = new DelegateCommand(OnCancelOrder);
      this.model = model;
      this.viewModel = viewModel;
    }

    private async void OnCancelOrder(object o)
    {
      // Disabled orders are ignored.
      if (!model.IsEnable) return;
    }

  }
}
