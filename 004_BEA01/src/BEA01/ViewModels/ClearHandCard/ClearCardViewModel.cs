/*
 * Clears a customer's hand-card order deposit as an IHandCardExecute action. The constructor
 * stores the view and the card id. Execute sends that id, plus any rfid from the parameters, to
 * the service. A BnException is shown in a RootDialog popup and makes Execute return false;
 * otherwise the view's DialogResult is set and it returns true. Closing the window stops card
 * reading.
 */
using System.Collections.Generic;

using MaterialDesignThemes.Wpf;
using BEA01.Views;
using BN_Utils.Utils.HandCard;
using BEA01.Iservices;
using BN_Base.Comm;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;
using BN_Base.ViewModels;
using System.IO.Ports;
using BN_Base.Utils;
using BEA01.Models.BillOperatorModel;
using Newtonsoft.Json;
using BEA01.Models;
using BEA01.ViewModels.ChangeItem;

namespace BEA01.ViewModels.ClearHandCard
{
    /// <summary>
    /// 清空客户订单ViewModel
    /// </summary>
    public class ClearCardViewModel: BaseViewModel, IHandCardExecute
    {
        #region 变量区域

        /// <summary>
        /// 清空客户订单界面
        /// </summary>
        private ClearCardView _view;

        /// <summary>
        /// 主界面后台数据请求变量
        /// </summary>
        private string _cardId;

        /// <summary>
        /// 水饺接口
        /// </summary>
        private IBEA01Service _Bea01Service;
        #endregion

        #region 属性区域

        /// <summary>
        /// 清空客户订单界面
        /// </summary>
        public ClearCardView view { get => _view; set => Set(ref _view, value); }

        /// <summary>
        /// 主界面后台数据请求变量
        /// </summary>
        public string CardId { get => _cardId; set => Set(ref _cardId, value); }

        /// <summary>
        /// 水饺接口
        /// </summary>
        public IBEA01Service bea01Service { get => _Bea01Service; set => Set(ref _Bea01Service, value); }

        #endregion

        #region 方法区域

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="view"></param>
        /// <param name="cardId"></param>
        public ClearCardViewModel(ClearCardView view, string cardId)
        {   
            bea01Service = new BEA01Service();
            //设置当前界面
            this.view = view;
            CardId = cardId;
            
        }

        /// <summary>
        /// 清空客户订单
        /// </summary>   
        public bool Execute(Dictionary<string, object> parameters)
        {
            try
            {
                // The rfid is null when the parameters have no "rfid" key. Only BnException is
                // caught here; any other exception leaves Execute uncaught.
                bea01Service.ClearHardOrderDeposit(new { cardId = CardId, rfid = parameters.TryGetValue("rfid", out object rfid) ? rfid : null });
            }
            catch (BnException ex)
            {
                ShowErrMsg(ex.Message);
                return false;
            }
            // DialogResult is set only after the service call returns without an exception, so a
            // failed clear leaves the view open.
            view.DialogResult = true;
            return true;
        }

        /// <summary>
        /// 弹窗错误提示信息
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();

            keyValues.Add("msg", msg);
            keyValues.Add("owner", ViewModelLocator.MainVM.view);

            DialogHost.Show(new HandCardMove() { NoHandCard = true }
            , "RootDialog"
            , (object s, DialogOpenedEventArgs d) =>
            {
                // This view model is passed to the message dialog along with the message and the
                // owner window.
                HandCardMoveViewModel vm = new HandCardMoveViewModel(d, this, keyValues);
                d.Session.UpdateContent(new HandCardMove() { DataContext = vm });
            });
        }

        #endregion


        /// <summary>
        /// 关闭界面: 停止读卡
        /// </summary>
        public void OnCloseWindow(ClearCardView view)
        {
            // Card reading stops no matter which view is passed in.
            ActDllHandler.StopReadMode();
        }
    }
}
