/*
 * Drives a card-transfer screen: an operator picks a staff member and a package ticket, and cards
 * are then reassigned to that staff member through the BAA01 service. Cards arrive either one at a
 * time as a scanned '|'-separated string or as a batch from SourceHandCard. Every transfer goes
 * through ChgTpStaff, which queries the card first and uploads the transfer only if that query
 * succeeds, using the selected package id and the shared StaffId and StaffNo. Errors go to the
 * view's snackbar through ShowErrMsg, and a failed card also raises a message box asking for a
 * manual ticket return. After a batch, InitTpList clears both collections and reloads the package
 * ticket list, and reader events reach the class through Execute once StartReadingCardMode has
 * registered it.
 */
using DRAROTRA.Dto.request;
using DRAROTRA.Dto.response;
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.Model.ChgTpItem;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using BN_Base.Commands.Tip;
using System.Threading.Tasks;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;

namespace DRAROTRA.ViewModels.TP
{
    /// <summary>
    /// 转派VM
    /// </summary>
    public partial class TpViewModel : BaseViewModel, IHandCardExecute
    {
        #region 变量
        public string NewHandCard { get; set; }
        /// <summary>
        /// 工号
        /// </summary>
        public string StaffNo { get => staffNo; set { staffNo = value; RaisePropertyChanged(nameof(StaffNo)); } }
        /// <summary>
        /// 姓名
        /// </summary>
        public string StaffId { get; set; }
        /// <summary>
        /// 单人转派
        /// </summary>
        public bool SinglePeople { get; set; } = true;

        /// <summary>
        /// 多人转派
        /// </summary>
        public bool MorePeople { get; set; } = true;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 总人数
        /// </summary>
        public int TotalCount { get => totalCount; set { totalCount = value; RaisePropertyChanged(nameof(TotalCount)); } }
        /// <summary>
        /// 男性总数
        /// </summary>
        public int ManCount { get; set; }

        /// <summary>
        /// 女性总数
        /// </summary>
        public int WomanCount { get; set; }

        /// <summary>
        /// 转派机票明细
        /// </summary>
        public ObservableCollection<TpHandViewModel> SourceHandCard { get; set; }
        /// <summary>
        /// 转派旅客明细
        /// </summary>
        public ObservableCollection<TpDetailModel> SourceTp { get => sourceTp; set { sourceTp = value; RaisePropertyChanged(nameof(SourceTp)); } }

        /// <summary>
        /// 选中行数据
        /// </summary>
        public TpDetailModel SelectTp { get => selectTp; set { selectTp = value; RaisePropertyChanged(nameof(SelectTp)); } }
        #endregion


        #region 服务

        /// <summary>
        /// 登机牌服务
        /// </summary>
        public IBAA01Service baa01Service { get; set; }


        #endregion

        
        #region 命令
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// 监听回车Command
        /// </summary>
        public DelegateCommand OnListenEnterCommand { get; set; }


        /// <summary>
        /// 提交
        /// </summary>
        public DelegateCommand OnSubmitCommand { get; set; }

        /// <summary>
        /// 选择转派员工
        /// </summary>
        public DelegateCommand OnSelectSaffCommand { get; set; }

        /// <summary>
        /// 业务功能切换
        /// </summary>
        public DelegateCommand OnSelectFuncCommand { get; set; }
        #endregion

        #region 视图
        /// <summary>
        /// The window serves three purposes: it holds the snackbar used by ShowErrMsg, it owns the
        /// staff dialog opened in OnSelectStaff, and it holds the two images OnSubmit hides after a
        /// batch.
        /// </summary>
        public TpView view { get; set; }
        #endregion

        #region 构造函数
        /// <summary>
        /// Builds the empty collections, the service and the four commands; nothing is loaded here,
        /// so SourceTp stays empty until InitTpList runs.
        /// </summary>
        public TpViewModel(TpView view)
        {
            #region 初始化变量
            this.view = view;

            SourceHandCard = new ObservableCollection<TpHandViewModel>();
            SourceTp = new ObservableCollection<TpDetailModel>();
            #endregion



            #region 服务初始化
            // Every service call in this class goes through this single instance.
            baa01Service = new BAA01Service();
            #endregion


            #region 初始化命令
            //监听回车Command
            OnListenEnterCommand = new DelegateCommand(new Action<object>(OnListenEnter));
            //提交Command
            OnSubmitCommand = new DelegateCommand(new Action<object>(OnSubmit));
            //选择转派员工
            OnSelectSaffCommand = new DelegateCommand(new Action<object>(OnSelectStaff));
            //切换转派方式
            OnSelectFuncCommand = new DelegateCommand(new Action<object>(OnSelectFunc));
            #endregion


        }
        #endregion

        #region 手牌事件
        /// <summary>
        /// 开启读卡模式
        /// </summary>
        public void StartReadingCardMode()
        {
            //启动读卡事件
            ActDllHandler.SetReadMode(this);
        }
        #endregion

        #region 命令处理
        /// <summary>
        /// 监听回车事件
        /// </summary>
        /// <param name="obj"></param>
        public async void OnListenEnter(object obj)
        {
            // A null or empty entry is ignored without any message.
            if (IsEmpty(obj as string))
            {
                return;
            }
            TipLoadingCommand command = new TipLoadingCommand((arg) =>
            {
                string newHandCard = obj as string;
                // The input must hold at least three '|'-separated fields, and the third is the
                // card number; for example, "x|y|C123" gives "C123".
                string cardno = newHandCard.Split('|')[2];

                BatchHardCardsReq batchHardCardsReq = new BatchHardCardsReq()
                {

                    cardinfo = new List<CardInfo>() { new CardInfo() { id = cardno } }
                  
                }; 
                  // Task.Run wraps the wait on the service task, and the outer Result blocks the
                  // current thread until the reply arrives.
                  Response response = Task.Run(() =>  baa01Service.BatchHardCards(batchHardCardsReq).Result).Result;


                // A null reply ends the handler silently, with no message and no transfer.
                if (response == null)
                {
                    return;
                }

                // Passing an empty string on success makes ShowErrMsg show nothing, so only a
                // failure reaches the snackbar; an unsuccessful reply still continues to the data
                // check below.
                ShowErrMsg(response.success ? string.Empty : response.error);

                // When no records are returned, the card is not transferred.
                if (response.data.Count == 0)
                {
                    return;
                }
                //提交转派
                bool result = ChgTpStaff(cardno, StaffId, StaffNo);

                // ChgTpStaff has already put the specific error on the snackbar; this modal box
                // adds a prompt the operator must dismiss.
                if (result == false)
                {
                    MessageBox.Show("转派失败，请手动退票", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                }

            });

            // The work runs on the UI dispatcher, with the waiting text passed as the argument to
            // the command's Execute.
            DispatcherHelper.UIDispatcher.Invoke(command.Execute, "操作中，请等待...");
        }


        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="obj"></param>
        public async void OnSubmit(object obj)
        {
            //检查是否选择人员
            if (IsEmpty(StaffId) && IsEmpty(StaffNo))
            {
                // The submit is blocked only when both StaffId and StaffNo are empty; either one
                // alone is enough to proceed.
                ShowErrMsg("转派失败，必须选中转派人员列表中的某条员工信息。");
                return;
            }
            // An empty card list stops before any service call is made.
            if (SourceHandCard.Count == 0)
            {
                ShowErrMsg("转派失败，转派登机牌列表中必须至少存在一条数据。");
                return;
            }

            TipLoadingCommand command = new TipLoadingCommand(async (arg) =>
            {
                // The models are copied out first because the loop below removes entries from
                // SourceHandCard, and removing from a collection while enumerating it would throw.
                List<TpCardModel> list = new List<TpCardModel>();

                foreach (TpHandViewModel item in SourceHandCard)
                {

                    list.Add(item.model);


                }



                foreach (TpCardModel model in list)
                {
                    //提交转派
                    bool result = ChgTpStaff(model.cardno, StaffId, StaffNo);

                    // A failed card stays in SourceHandCard and the loop moves on to the next
                    // card, so one failure does not stop the batch.
                    if (result == false)
                    {
                        string errMsg = "转派失败，请手动退票：{0}".Replace("{0}", $"卡序列编号：{model.cardno}，类型：{model.typeName}");
                        MessageBox.Show(errMsg, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        continue;

                    }
                    //语音播放
                    SoundHelper.Play("已提交,请等待转派,请妥善处理工卡", 1);

                    //删除手牌集合CardNo列 == 刷卡牌的CardNo
                    SourceHandCard.Remove(SourceHandCard.Where(f => f.model == model).FirstOrDefault());


                    // The loop pauses half a second after each successful card, so a batch of four
                    // successful cards adds about two seconds.
                    Thread.Sleep(500);
                }
                //一次性重新加载转派手牌
                InitTpList();
                // InitTpList has just cleared SourceHandCard, so cards that failed are dropped
                // from the list as well; the UI changes below are marshalled to the dispatcher.
                DispatcherHelper.UIDispatcher.Invoke(() =>
                {
                    // 处理UI界面上的数据
                    //提示语音消失
                    SoundHelper.FaceValidMissing();
                    view.HandBaggageImage.Visibility = Visibility.Hidden;
                    view.ManagerCardImage.Visibility = Visibility.Hidden;

                });
                // These status increments and the check run once per batch, regardless of how the
                // individual cards turned out.
                HumanBodyStatus.IncreaseStatusValue(ConditionEnum.CardNo);
                HumanBodyStatus.IncreaseStatusValue(ConditionEnum.CheckFaceValidFinish);
                HumanBodyStatus.CheckAndExecuteCommand(SSHCheckNumEnum.TP);


                await Task.Delay(500);
            });

            DispatcherHelper.UIDispatcher.Invoke(command.Execute, "操作中，请等待...");
        }
        /// <summary>
        /// 选择转派员工
        /// </summary>
        /// <param name="obj"></param>
        public void OnSelectStaff(object obj)
        {
            BN_Base.Views.StaffSearchView tpSelectUserView = new BN_Base.Views.StaffSearchView("转派员工");
            tpSelectUserView.Owner = view;
            // A cancelled or closed dialog leaves StaffNo and StaffId unchanged.
            if (tpSelectUserView.ShowDialog() != true)
            {
                return;
            }

            SoundHelper.Play($"当前已选择，{tpSelectUserView.staffName}", 1);
            // Setting StaffNo raises a change notification, while setting StaffId does not.
            StaffNo = tpSelectUserView.staffNo;
            StaffId = tpSelectUserView.staffId;



        }

        /// <summary>
        /// 单多人功能切换
        /// </summary>
        /// <param name="obj"></param>
        private void OnSelectFunc(object obj)
        {
            // obj must be a string or null. "A" selects single mode and "B" selects multi mode;
            // any other value leaves both flags as they are, so both can stay true from their
            // defaults.
            if ((string)obj == "A")
            {
                SinglePeople = true;
                MorePeople = false;
            }
            if ((string)obj == "B")
            {
                SinglePeople = false;
                MorePeople = true;
            }

        }

        #endregion
        #region 初始化转派列表
        /// <summary>
        /// 初始化转派列表
        /// </summary>
        public void InitTpList()
        {
            // Both collections and the count are reset before the service call, so a null reply
            // leaves an empty list with TotalCount at 0.
            SourceHandCard.Clear();
            SourceTp.Clear();
            TotalCount = 0;

            //套票列表
            List<TpDetailModel> response = baa01Service.GetPkgTktsList(null);

            if (response != null)
            {
                foreach (TpDetailModel model in response)
                {
                    // Entries that repeat an id already added are skipped; for ids 1, 2, 1, two
                    // rows are added and TotalCount ends at 2.
                    if (SourceTp.Where(f => f.id == model.id).Count() == 0)
                    {
                        SourceTp.Add(model);
                        TotalCount += 1;

                    }
                    // The sort runs inside the loop, so SourceTp is replaced by a new name-ordered
                    // collection after each item and raises a change notification each time; the
                    // final collection is sorted by name.
                    SourceTp = new ObservableCollection<TpDetailModel>(SourceTp.OrderBy(x => x.name));
                }

            }
        }
        #endregion



        #region 转派方法
        /// <summary>
        /// 取消卡片
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public bool CancelCard(string cardId)
        {

            BatchHardCardsReq param = new BatchHardCardsReq();

            // Waits synchronously on the service task; a null or unsuccessful reply shows a
            // snackbar message and returns false.
            Response resultMessage = baa01Service.BatchHardCards(param).Result;
            if (resultMessage == null || !resultMessage.success)
            {
                ShowErrMsg("转派过程中文服务交互异常,请尝试手动退票");  
                return false;
            }
            return true;

        }


        /// <summary>
        /// 提交卡片转派信息 工号，姓名,值机卡信息，订单信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="staffId"></param>
        /// <param name="orderId"></param>
        public bool ChgTpStaff(string cardId, string staffId, string orderId)
        {

            // The card is checked with the service before any transfer is uploaded; a null or
            // failed query returns false, and the upload is never sent.
            GetHandCardInfoReq query = new GetHandCardInfoReq() { cardno = cardId };


            Response response = baa01Service.QueryHardCardInfo(query);

            if (response == null)
            {
                ShowErrMsg("转派接口服务异常，请尝试手动退票");
                return false;
            }
            if (!response.success)
            {
                ShowErrMsg($"{response.error}，请尝试手动退票");
                return false;
            }

            //套票开卡: 卡号、选中的套票、转派员工
            var TransPassengerReq = new
            {
                cardno = cardId,
                pkgTktId = SelectTp?.id,
                staffId = staffId,
                staffNo = orderId
            };
            // The request carries the card, the selected package id (null when SelectTp is unset)
            // and the staff values. The third parameter is sent as staffNo, and both callers pass
            // StaffNo there.
            Response response1 = baa01Service.UploadHardCardTransferInfo(TransPassengerReq);

            if (response1 == null)
            {
                ShowErrMsg("转派接口服务异常，请尝试手动退票");
                return false;
            }
            if (!response1.success)
            {
                ShowErrMsg($"{response1.error}，请尝试手动退票");
                return false;
            }

            // Returns true only when both the query and the upload succeeded.
            return true;

        }
        #endregion

        #region 执行业务入口
        /// <summary>
        /// IHandCardExecute执行方法
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool Execute(Dictionary<string, object> parameters)
        {
            // Each reader event is forwarded to AddReadCard and reported as handled; the returned
            // true does not depend on anything AddReadCard does.
            AddReadCard(parameters);
            return true;
        }

        #endregion



        #region 更新人数
        /// <summary>
        ///  更新人数
        /// </summary>
        public void UpdatePeopleSum()
        {
            // Sets the count to the number of cards waiting for transfer, while InitTpList sets
            // the same property to the number of package tickets it loaded.
            TotalCount = SourceHandCard.Count;
        }
        #endregion

        #region 展示错误信息
        /// <summary>
        /// 展示错误信息
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg, bool flg = false)
        {
            //页面提示信息
            if (!IsEmpty(msg))
            {
                // Null or empty messages are dropped, and a message is also dropped when the
                // snackbar has no message queue.
                view.tpSnackeBar.MessageQueue?.Enqueue(msg);
            }

        }
        #endregion



        #region 辅助方法
        /// <summary>
        /// 判断字符串是否等于null或空字符串
        /// </summary>
        /// <param name="str">待判断的字符串</param>
        /// <returns></returns>
        public bool IsEmpty(string str) => string.IsNullOrEmpty(str);


        #endregion
    }
}
