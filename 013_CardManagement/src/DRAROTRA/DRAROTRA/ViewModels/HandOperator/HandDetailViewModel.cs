using DRAROTRA.Events.HandOperator;
using DRAROTRA.Common;
using DRAROTRA.Common.Utils;
using DRAROTRA.Enums;
using DRAROTRA.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Module.Common.BaaWebAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace DRAROTRA.ViewModels.HandOperator
{
  public class HandDetailViewModel : BaseViewModel
  {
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
        return CommUtil.GetHandCardStatus(model.StatusName);
      }
    }

    public string InTime
    {
      get
      {
        return model.CreateOn;
      }
    }

    public string BackgroundColor
    {
      get
      {
        var max = model.ProductionPictureUrl.Count();
        var current = model.PictureCout;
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

    public HandDetailViewModel(OperatorViewModel viewModel)
    {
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
      if (CommUtil.IsHand(this._model.StatusName))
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
      if(CommUtil.TerminalType.Equals(Defines.TerminalType.HandCar))
      {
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
        SourceFunc = new ObservableCollection<OperatorFuncViewModel>(VMs);
      }
      
    }

    /// <summary>
    /// 手牌车变化手牌状态
    /// </summary>
    public async void ChangeStatus(string cardId, int type)
    {
      try
      {
        await Task.Run(() =>
        {
          //调用后台接口
          var result = BAA01Helper.Instance.ChangeStatus(cardId, type);
          if (!result.Success)
          {
            MessageBox.Show("调用BAA01后台出错:" + result.Msg);
            return;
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
          var result = BAA01Helper.Instance.QueryCard(cardNo);
          if (!result.Success)
          {
            MessageBox.Show("加载卡片出错:" + result.Msg);
            return;
          }
          var serializerSettings = new JsonSerializerSettings() { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii };
          var sss = JsonConvert.SerializeObject(result, serializerSettings);
          string xulie = JsonConvert.DeserializeObject<ResultDto>(result.Content).Content;
          CardModelList model = JsonConvert.DeserializeObject<CardModelList>(xulie);
          var path = PathHelper.GetHandCardPath(cardNo);
          PathHelper.SaveAsTXT(path, sss);

          HandCardCommUtil.Instance.SetCache(xulie
            , OtherUserResult.Instance.UserId
            , OtherUserResult.Instance.MegUserResult
            , OtherUserResult.Instance.MacId
            , OtherUserResult.Instance.UserIp);

          CommUtil.OpenHandDetailWindow(xulie, false);
        });
      }
      catch (Exception ex)
      {
        MessageBox.Show("加载卡片出错:" + ex.Message);
      }

    }
  }
}
