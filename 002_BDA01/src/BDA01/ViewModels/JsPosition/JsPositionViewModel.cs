/*
 * View model for a window that assigns positions. A message on the "JsPositionView" channel loads
 * every position into SPositionList. Setting SelectPosition fetches that position's adjustable and
 * chosen detail lists into SPositionBefore and SPositionAfter. The service is resolved on first
 * use, and the subscription is dropped when the view closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Threading.Tasks;
using BDA01.Dto;
using BDA01.IServices;
using BN_Base.Comm;
using BDA01.Models;
using BDA01.ViewModels.JsPosition;
using BDA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Services;
using Newtonsoft.Json;

namespace BDA01.ViewModels.JsPosition
{
    /// <summary>
    /// Js岗位分配vm
    /// </summary>
    public class JsPositionViewModel : BaseViewModel
    {
        //所有岗位列表
        private ObservableCollection<JsPositionModel> _PositionList;
        public ObservableCollection<JsPositionModel> SPositionList
        { get { return _PositionList; } set { ModifyProperty(ref _PositionList, value); } }

        //可调整岗位
        private ObservableCollection<JsPositionDetailVM> _PositionBefore;
        public ObservableCollection<JsPositionDetailVM> SPositionBefore
        { get { return _PositionBefore; } set { ModifyProperty(ref _PositionBefore, value); } }

        //已选择岗位
        private ObservableCollection<JsPositionDetailVM> _PositionAfter;
        public ObservableCollection<JsPositionDetailVM> SPositionAfter
        { get { return _PositionAfter; } set { ModifyProperty(ref _PositionAfter, value); } }

        //选中岗位
        private JsPositionModel _SelectPosition;
        /// <summary>
        /// The setter calls LoadDetail after ModifyProperty on every assignment. A null selection
        /// returns early, so the previous detail lists stay on screen.
        /// </summary>
        public JsPositionModel SelectPosition
        { get { return _SelectPosition; } set { ModifyProperty(ref _SelectPosition, value); LoadDetail(); } }

        //view
        private JsPositionView _view;
        public JsPositionView View
        { get { return _view; } set { ModifyProperty(ref _view, value); } }

        //service
        private IBDA01Service _service;
        private IBDA01Service Service
        {
            get
            {
                // The service is resolved from the IoC container on first access and cached. The
                // setter lets a different instance replace it.
                if (_service == null)
                {
                    _service = csUtils.IocContainer.Resolve<IBDA01Service>();
                }
                return _service;
            }
            set { _service = value; }
        }

        //提交Command
        public DelegateCommand OnClickSubmitCommand { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view"></param>
        public JsPositionViewModel(JsPositionView view)
        {
            this.View = view;

            //订阅
            MessageTransferService.Instance.Subscribe("JsPositionView", OnMessagePass);
            //窗口关闭后退订 (否则每次打开都会让旧的视图模型再加载一次)
            view.Closed += (o, s) => MessageTransferService.Instance.Unsubscribe("JsPositionView", OnMessagePass);
        }

        /// <summary>
        /// 消息中心触发方法
        /// </summary>
        /// <param name="o"></param>
        private async void OnMessagePass(object o)
        {
            // Because this method is async void, errors cannot reach the caller. They are caught
            // here and shown as an error popup, and SPositionList keeps its old value.
            try
            {
                //加载岗位数据
                var result = await Service.DataExecute(new { code = "appGetAllPosition" });

                // Only RetCode 0 is treated as success. Any other code shows the service's
                // message.
                if (result.RetCode == 0)
                {
                    // ResultData is turned into JSON text with ToString and then parsed. The whole
                    // collection is replaced, so bindings get a new instance.
                    var model = JsonConvert.DeserializeObject<List<JsPositionModel>>(result.ResultData.ToString());
                    SPositionList = new ObservableCollection<JsPositionModel>(model);
                }
                else
                {
                    Service.MahPop(result.Message, icon: MahPopImage.Error);
                }
            }
            catch (Exception e)
            {
                Service.MahPop(e.Message,icon:MahPopImage.Error);
            }
        }

        /// <summary>
        /// 选中职位的报班详情 (GetJsPositionDetail): 可调整 / 已选择
        /// </summary>
        private async void LoadDetail()
        {
            if (SelectPosition == null)
                return;
            try
            {
                // Task.Run moves the service call off the calling thread. The await then assigns
                // the results after it completes.
                JsPositionDetailRes detail = await Task.Run(() => Service.GetJsPositionDetail(new { tagId = SelectPosition.tagId, detailId = SelectPosition.detailId }));
                // If detail is null, both lists become empty collections through ToDetail. Each
                // item receives the same staffId.
                SPositionBefore = ToDetail(detail?.retBeforeList, detail?.staffId);
                SPositionAfter = ToDetail(detail?.retAfterList, detail?.staffId);
            }
            catch (BnException e)
            {
                // Only BnException is handled here with a popup.
                Service.MahPop(e.Message, icon: MahPopImage.Error);
            }
        }

        private static ObservableCollection<JsPositionDetailVM> ToDetail(List<JsPositionDetailData> list, string staffId)
        {
            // A null list yields an empty collection. Each entry becomes one item built from its
            // Details (null becomes empty) and the shared staffId, and workTypes is copied to
            // WorkTypeName. For example, three entries produce three items.
            return new ObservableCollection<JsPositionDetailVM>((list ?? new List<JsPositionDetailData>())
                .Select(d => new JsPositionDetailVM(d.Details ?? new List<JsPoistionDetailModel>(), staffId) { WorkTypeName = d.workTypes }));
        }
    }
}
