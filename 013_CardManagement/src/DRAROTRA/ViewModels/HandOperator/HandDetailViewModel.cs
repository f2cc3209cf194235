/*
 * Shows one hand card in an operator screen and holds the buttons an operator can press for it.
 * The card's status picks the button set, and the "HandCar" app setting can trim it further.
 * ChangeStatus and OpenHandCard do their backend calls off the UI thread through the parent
 * OperatorViewModel. ChangeStatus then reloads the card's status and rebuilds the buttons on the
 * UI thread, so a button click leads to a fresh set of buttons.
 */
using DRAROTRA.Enums;
using DRAROTRA.Models;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DRAROTRA.IServices;
using DRAROTRA.Views;

namespace DRAROTRA.ViewModels.HandOperator
{
  public class HandDetailViewModel : BaseViewModel
  {
    /// <summary>
    /// Stays null when the one-argument constructor is used.
    /// </summary>
    private GroupHandCardModel _model;
    public GroupHandCardModel model
    {
      get
      {
        return _model;
      }
      set
      {
        _model = value;
        // CardNo, StatusName and InTime are read through the model, so they are announced again
        // here; BackgroundColor is not, so callers raise it themselves, as ChangeStatus does.
        RaisePropertyChanged("model");
        RaisePropertyChanged("CardNo");
        RaisePropertyChanged("StatusName");
        RaisePropertyChanged("InTime");
      }
    }

    public string CardNo
    {
      get
      {
        return model.CardNo;
      }
    }

    public string StatusName
    {
      get
      {
        return model.StatusName;
      }
    }

    public string InTime
    {
      get
      {
        return model.CreateOn;
      }
    }

    /// <summary>
    /// Status 0 gives grey "#acacac" and any other status gives "White"; the binding only refreshes
    /// when "BackgroundColor" is raised.
    /// </summary>
    public string BackgroundColor
    {
      get
      {
        var max = 0;                  //停用
        var current = model.status;
        if(current == max)
        {
          return "#acacac";
        }
        else
        {
          return "White";
        }
      }
    }

    private ObservableCollection<OperatorFuncViewModel> _sourceFunc;
    public ObservableCollection<OperatorFuncViewModel> SourceFunc
    {
      get
      {
        return _sourceFunc;
      }
      set
      {
        _sourceFunc = value;
        RaisePropertyChanged("SourceFunc");
      }
    }

    private OperatorViewModel _viewModel;
    public OperatorViewModel viewModel
    {
      get
      {
        return _viewModel;
      }
      set
      {
        _viewModel = value;
        RaisePropertyChanged("viewModel");
      }
    }

    /// <summary>
    /// With no model, InitOperatorBututon takes its non-zero branch and builds the Hand, Timeout
    /// and Detail buttons.
    /// </summary>
    public HandDetailViewModel(OperatorViewModel viewModel)
    {
      this.viewModel = viewModel;
      InitOperatorBututon();
    }

    public HandDetailViewModel(OperatorViewModel viewModel, GroupHandCardModel model)
    {
      // Sets the field rather than the property, so no change notifications fire while
      // constructing.
      this._model = model;
      this.viewModel = viewModel;
      InitOperatorBututon();
    }


    /// <summary>
    /// 初始化操作按鈕
    /// </summary>
    public void InitOperatorBututon()
    {
      //如果是暂停状态则功能为继续、超时
      List<OperatorFuncViewModel> VMs = null;
      // A null model also falls to the else branch.
      if (this._model != null && this._model.status == 0)
      {
        VMs = new List<OperatorFuncViewModel>()
            {
              new OperatorFuncViewModel(this)
              {
                  FuncName="继续生产",
                  Paramter = CardFuncType.Goon.ToString(),
                  Tip="手牌解除暂停状态，继续生产"
              },
              new OperatorFuncViewModel(this)
              {
                  FuncName="生产中超时",
                  Paramter = CardFuncType.Timeout.ToString(),
                  Tip="手牌超时下线,出手牌超时原因分析"
              },
              new OperatorFuncViewModel(this)
              {
                  FuncName="查看手牌",
                  Paramter = CardFuncType.Detail.ToString(),
                  Tip="查看手牌详细资料"
              },
            };

      }
      else
      {
        //非暂停状态则功能为：手牌、超时
        VMs = new List<OperatorFuncViewModel>()
            {
              new OperatorFuncViewModel(this)
              {
                  FuncName="生产中手牌",
                  Paramter = CardFuncType.Hand.ToString(),
                  Tip="设置为手牌"
              },
              new OperatorFuncViewModel(this)
              {
                  FuncName="生产中超时",
                  Paramter = CardFuncType.Timeout.ToString(),
                  Tip="手牌超时下线,出手牌超时原因分析"
              },
              new OperatorFuncViewModel(this)
              {
                  FuncName="查看手牌",
                  Paramter = CardFuncType.Detail.ToString(),
                  Tip="查看手牌详细资料"
              },
            };
      }

      //过滤按钮
      if(FunAppSetting("HandCar"))
      {
        // When FunAppSetting("HandCar") is true, only Goon and Timeout buttons survive: a status-0
        // card keeps two buttons, any other card keeps only Timeout.
        SourceFunc = new ObservableCollection<OperatorFuncViewModel>();
        foreach (var item in VMs)
        {
          if (item.Paramter == CardFuncType.Goon.ToString() || 
            item.Paramter == CardFuncType.Timeout.ToString())
          {
            SourceFunc.Add(item);
          }
        }
      }
      else
      {
        // Otherwise all three buttons of the chosen set are shown.
        SourceFunc = new ObservableCollection<OperatorFuncViewModel>(VMs);
      }
      
    }

    /// <summary>
    /// 手牌车变化手牌状态
    /// </summary>
    public async void ChangeStatus(string cardId, int type, string staffId = null)
    {
      // Exceptions thrown inside Task.Run surface at the await and land in the catch; being async
      // void, the caller does not wait for completion.
      try
      {
        await Task.Run(() =>
        {
          //调用后台接口
          var result = viewModel.ChangeHandCardStatus(new List<string> { cardId }, type, staffId);
          // Any Status other than 1 counts as failure, and the card is not reloaded.
          if (result.Status != 1)
          {
            MessageBox.Show("调用BAA01后台出错:" + result.ErrMessage);
            return;
          }

          //重新读取这一行的手牌状态
          var card = viewModel.GetHandDetail(cardId, "");
          if (card != null)
          {
            // Model and button collection are touched on the UI thread because bound collections
            // must change there.
            Application.Current.Dispatcher.Invoke(() =>
            {
              _model.status = card.status;
              // Reassigning the same instance is how the setter's notifications get raised after
              // the status field changed.
              model = _model;
              RaisePropertyChanged("BackgroundColor");
              // The button set depends on status, so it is rebuilt; this replaces SourceFunc and
              // the OperatorFuncViewModel instances.
              InitOperatorBututon();
            });
          }
        });
      }
      catch (Exception ex)
      {
        MessageBox.Show("调用BAA01后台出错:" + ex.Message);
      }
    }


    /// <summary>
    /// 打开手牌单按鈕
    /// </summary>
    public async void OpenHandCard(string cardNo)
    {
      try
      {
        await Task.Run(() =>
        {
          //调用后台接口
          var result = viewModel.baa01Interface.GetCardInfoByCardno(cardNo);
          // A null lookup means no such card; otherwise the bill dialog opens modally through the
          // dispatcher, and the worker thread waits until it closes.
          if (result == null)
          {
            MessageBox.Show("加载卡片出错:" + "无此手牌");
            return;
          }

          //手牌的账单
          Application.Current.Dispatcher.Invoke(() => new QueryCardBillView(result.cardno).ShowDialog());
        });
      }
      catch (Exception ex)
      {
        MessageBox.Show("加载卡片出错:" + ex.Message);
      }

    }
  }
}
