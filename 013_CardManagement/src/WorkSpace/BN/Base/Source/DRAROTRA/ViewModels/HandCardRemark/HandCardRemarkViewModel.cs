using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Utils.HandCard;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace DRAROTRA.ViewModels.HandCardRemark
{
    /// <summary>
    /// ViewModel用于处理HandCardRemark界面以及逻辑
    /// </summary>
    public class HandCardRemarkViewModel : BaseViewModel, IHandCardExecute
    {
        #region Properties

        /// <summary>
        /// 资源手环列表
        /// </summary>
        public ObservableCollection<HandCardDetailModel> SourceHandList { get; set; }

        /// <summary>
        /// 用于控制按钮是否可以点击
        /// </summary>
        public bool IsEnableClick { get; set; } = true;

        /// <summary>
        /// 用于记录新手环
        /// </summary>
        public string NewHandCard { get; set; }

        /// <summary>
        /// 手环描述
        /// </summary>
        public string HandCardDesc { get; set; }

        /// <summary>
        /// 监听回车键发送命令
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }

        /// <summary>
        /// 单击手环列表，发送命令
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// 定义Service
        /// </summary>
        private IBAA01Service _service { get; set; }

        /// <summary>
        /// 定义实例化实体
        /// </summary>
        private HandCardRemarkView _view { get; set; }

        #endregion

        #region Initialize

        /// <summary>
        /// 构造函数
        /// </summary>
        public HandCardRemarkViewModel(HandCardRemarkView view, string cardNo)
        {
            _view = view;

            SourceHandList = new ObservableCollection<HandCardDetailModel>();

            HandCardDesc = $"将资源卡{cardNo}换成";

            OnListenEnterCommand = new DelegateCommand(e =>
            {
                if ((int)e == 1)
                {
                    _view.TxtHandCard.Visibility = Visibility.Collapsed;
                    _view.TxtDesc.Visibility = Visibility.Collapsed;

                    _view.TxtNumber.Visibility = Visibility.Visible;
                    _view.txt_NUM.Visibility = Visibility.Visible;
                }
                else
                {
                    _view.txt_NUM.Visibility = Visibility.Collapsed;
                    _view.TxtNumber.Visibility = Visibility.Collapsed;

                    _view.TxtHandCard.Visibility = Visibility.Visible;
                    _view.TxtDesc.Visibility = Visibility.Visible;
                }
            });
        }

        #endregion

        #region Execute

        /// <summary>
        /// HandCardRemarkViewModel needs to execute some specified actions.
        /// </summary>
        /// <param name="parameters"> A common parameter container to pass into each method.</param>
        public bool Execute(Dictionary<string, object> parameters)
        {
            _view.TxtHandCard.Focus();

            SourceHandList.Clear();

            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);

            _view.Name = string.Empty;

            return true;
        }

        /// <summary>
        /// 检查是否自己
        /// </summary>
        /// <param name="handNo">手环卡号</param>
        /// <param name="rfid">RFID</param>
        /// <returns>
        /// 验证手环卡号成功后返回实体，然后返回True;
        /// 验证失败返回False
        /// </returns>
        private bool GetHandCardInfo(string handNo, string rfid)
        {
            return true;
        }

        #endregion

        #region Event

        /// <summary>
        /// 手环按钮单击事件
        /// </summary>
        /// <param name="obj">参数</param>
        public async void OnClickSubmit(object obj)
        {
        }

        /// <summary>
        /// 设置播放菜单文字
        /// </summary>
        /// <param name="text">菜单文字</param>
        private void SetMenuText(string text)
        {
        }

        #endregion
    }
}
