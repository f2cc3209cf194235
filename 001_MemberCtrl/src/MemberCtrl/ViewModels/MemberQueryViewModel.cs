/*
 * View model for a member-card query screen that looks members up by phone number or card number,
 * or by reading a card on attached hardware. It keeps both typed values, shows one of them through
 * InputText depending on IsPhoneNo, and collects found cards in SourceMemberInfo with one
 * SelectItem. The constructor builds the commands in bind() and can start a card-number search
 * straight away. For a card read, OnClickTransfer connects the reader and registers this object as
 * its IMemberCardExecute target. MemberExecute then fetches the card from the service, updates the
 * repository and the list, moves the view to its next panel and releases the reader. Many steps
 * set the view's named controls directly, so the view must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using BN_Base.Commands;
using BN_Base.Langs;
using BN_Base.ViewModels;
using BN_Utils.Utils.MemberCard;
using BN_Utils.Utils.Message;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Repositories;
using MemberCtrl.Views;
using Newtonsoft.Json;
using MemberEntity = MemberCtrl.Models.MemberCardModel;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    public partial class MemberQueryViewModel : BaseViewModel, IMemberCardExecute
    {
        /// <summary>
        /// Backs SourceMemberInfo. The constructor creates it empty, and MemberExecute merges
        /// fetched cards into it by card number.
        /// </summary>
        private ObservableCollection<MemberCardInfoViewModel> _sourceAllMemberInfo;
        private MemberCardInfoViewModel _selectItem;

        #region 更改物属性

        //展示会员卡片
        private string _isShowDetail = "Collapsed";
        //隐藏会员信息
        private string _isShowTransfer = "Collapsed";
        /// <summary>
        /// Starts empty so the bound search box shows no text until a value is typed or assigned.
        /// </summary>
        private string _inputMemberNo = "";
        /// <summary>
        /// Searches start in phone mode, so InputText first reads and writes _cardPhone.
        /// </summary>
        private bool _isPhoneNo = true;
        private string inputText;
        private string _cardNo = "";
        private string _cardPhone = "";
        /// <summary>
        /// Stays null until the reader callback or the UID command assigns it.
        /// </summary>
        private string _cardUid;
        //是否失效会员
        private bool _isEnableEditPhone = true;
        private string _oldPass;
        private string _newPass;
        /// <summary>
        /// Holds a Visibility name as a string for binding, like the other "Collapsed" fields
        /// above.
        /// </summary>
        private string _isShowItemCount = "Collapsed";
        private ObservableCollection<MemberAuthViewModel> _sourceAuth;
        private ObservableCollection<MemberTypeModel> _sourceMemberType;
        private MemberTypeModel _selectCardType;
        private bool _isOpen = false;

        #endregion

        #region 声明

        /// <summary>
        /// The service is created here rather than passed in. MemberExecute awaits GetCardInfo on
        /// it.
        /// </summary>
        private IMemberService _memberService = new MemberService();

        #endregion

        #region 参数定义

        public ObservableCollection<MemberCardInfoViewModel> SourceMemberInfo
        {
            get { return _sourceAllMemberInfo; }
            set => SetProperty(ref _sourceAllMemberInfo, value);
        }
        
        public MemberCardInfoViewModel SelectItem
        {
            get { return _selectItem; }
            set => SetProperty(ref _selectItem, value);
        }
        
        //查看会员个人信息
            public string IsShowDetail
        {
            get { return _isShowDetail; }
            set => SetProperty(ref _isShowDetail, value);
        }

        //观看会员变更&权限信息
        public string IsShowTransfer
        {
            get { return _isShowTransfer; }
            set => SetProperty(ref _isShowTransfer, value);
        }
        
        //会员号栏位
        public string InputMemberNo
        {
            get { return _inputMemberNo; }
            set => SetProperty(ref _inputMemberNo, value);
        }

        //展示搜索方式
        public bool IsPhoneNo
        {
            get { return _isPhoneNo; }
            set
            {
                // InputText also raises a change notification because its getter depends on this
                // flag. For example, with phone "13800000000" and card number "A1" stored, setting
                // false makes the bound box show "A1".
                SetProperty(ref _isPhoneNo, value);
                OnPropertyChanged("InputText");
            }
        }
        //输入文本
        public string InputText
        {
            get
            {
                // Neither backing value is cleared by a mode switch, so toggling back restores the
                // earlier text.
                return _isPhoneNo ? _cardPhone : _cardNo;
            }
            set
            {
                // The setter writes only the field for the current mode. Set IsPhoneNo first when
                // assigning a value meant for a specific mode, as the constructor does.
                if (IsPhoneNo)
                {
                    CardPhone = value;
                }
                else
                {
                    CardNo = value;
                }
            }
        }

        //卡号
        public string CardNo
        {
            get { return _cardNo; }
            set => SetProperty(ref _cardNo, value);
        }

        //手机号
        public string CardPhone
        {
            get { return _cardPhone; }
            set => SetProperty(ref _cardPhone, value);
        }

        //UID
        public string CardUid
        {
            get { return _cardUid; }
            set => SetProperty(ref _cardUid, value);
        }
        
        //是否失效会员
        public bool IsEnableEditPhone
        {
            get { return _isEnableEditPhone; }
            set => SetProperty(ref _isEnableEditPhone, value);
        }
        
        //旧密码
        public string OldPwd
        {
            get { return _oldPass; }
            set => SetProperty(ref _oldPass, value);
        }
        //新密码
        public string NewPwd
        {
            get { return _newPass; }
            set => SetProperty(ref _newPass, value);
        }
        
        //查看副卡
        public string IsShowItemCount
        {
            get { return _isShowItemCount; }
            set => SetProperty(ref _isShowItemCount, value);
        }

        //会员权限
        public ObservableCollection<MemberAuthViewModel> SourceAuth
        {
            get { return _sourceAuth; }
            set => SetProperty(ref _sourceAuth, value);
        }
        //选择权限
        public MemberAuthViewModel SelectAuth
        {
            // Plain auto-property that raises no change notification, unlike the properties around
            // it.
            get;
            set;
        }
        
        //会员卡类型
        public ObservableCollection<MemberTypeModel> SourceMemberType
        {
            get => _sourceMemberType;
            set => SetProperty(ref _sourceMemberType, value);
        }
        public MemberTypeModel SelectCardType
        {
            get => _selectCardType;
            set => SetProperty(ref _selectCardType, value);
        }
        public bool IsOpen
        {
            get { return _isOpen; }
            set => SetProperty(ref _isOpen, value);
        }

        #endregion

        #region 命令

        //保存会员或者执行会员修改
        public DelegateCommand OnClickEditInfoCommand
        {
            get;
            set;
        }
        //挂失等卡
        public DelegateCommand OnClickLostOrCancelCommand
        {
            get;
            set;
        }
        
        //提交输入
        public DelegateCommand OnSubmitInputCommand
        {
            get;
            set;
        }

        //选择搜索方式
        public DelegateCommand OnSelectInputWayCommand
        {
            get;
            set;
        }
        
        //选择更改卡之后执行命令
        public DelegateCommand OnClickChangeCardCommand
        {
            get;
            set;
        }
        
        //更改卡UID
        public DelegateCommand OnChangeCardUidCommand
        {
            get;
            set;
        }
        
        //会员权限变更操作
        public DelegateCommand OnClickTransferCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Used directly by most step and message methods. It must be set before any of them run,
        /// which is why the constructor assigns it first.
        /// </summary>
        public MemberQueryView view { get; set; }

        #endregion

        #region 命令绑定方法 DelegateCommand

        /// <summary>
        /// The order matters. The view and list must exist and the commands must be bound before
        /// the optional search. IsPhoneNo is set to false before InputText, so the value lands in
        /// CardNo, and SubmitInputContent(null) then runs the search.
        /// </summary>
        public MemberQueryViewModel(MemberQueryView view, string cardNo = null)
        {
            this.view = view;
            SourceMemberInfo = new ObservableCollection<MemberCardInfoViewModel>();
            bind();
            if (cardNo != null)
            {
                IsPhoneNo = false;
                InputText = cardNo;
                SubmitInputContent(null);
            }
        }

        private void bind()
        {
            // Every can-execute here returns true. OnSelectInputWayCommand just toggles IsPhoneNo
            // inline, which also refreshes InputText.
            OnClickEditInfoCommand = new DelegateCommand(EditOrCreateInfo, o => true);
            OnClickLostOrCancelCommand = new DelegateCommand(OnClickLostOrCancel, o => true);
            OnSubmitInputCommand = new DelegateCommand(SubmitInputContent, o => true);
            OnSelectInputWayCommand = new DelegateCommand(o => IsPhoneNo = !IsPhoneNo, o => true);
            OnClickChangeCardCommand = new DelegateCommand(OnClickChangeCard, OnClickChangeCardCan);
            OnChangeCardUidCommand = new DelegateCommand(OnChangeCardUid, OnChangeCardUidCan);
            OnClickTransferCommand = new DelegateCommand(OnClickTransfer, o => true);
        }

        //------------------------------

        //会员编辑
        private void OnClickChangeCard(object obj)
        {
            // The null-conditional accesses mean that with no selection the dialog receives null
            // id and number instead of the code throwing.
            Dictionary<string, object> dictionaryVar = new Dictionary<string, object>
            {
                {"CardUid", CardUid},
                {"MemberCardId", SelectItem?.model?.cardId},
                {"CardNo", SelectItem?.CardNo}
            };
            new MemberChangeView(SelectItem?.model?.cardId, dictionaryVar).ShowDialog();
        }

        //操作输入卡uid操作
        private void OnChangeCardUid(object obj)
        {
            // The result of ReadCardUid replaces the current UID, and the current UID is passed
            // in.
            CardUid = MemberCardOriginExcute.ReadCardUid(CardUid);
        }

        //操作改卡和uid改换页面
        private void OnClickTransfer(object obj)
        {
            // Without enabled hardware nothing happens, and no mask is shown.
            if (!MemberCardOriginExcute.IsHardWareEnable())
            {
                return;
            }
            // The progress mask stays visible on the success path and is hidden in MemberExecute's
            // finally. On a failed connect it is hidden here right after Dispose.
            var message = new MessageInfo("maskLayerMemberQuery");
            message.IsShowProgress = "Visible";
            this.ShowMessage(message);

            if (MemberCardOriginExcute.Connect())
            {
                // Registration must come before Excute. MemberExecute clears it again in its
                // finally so the next connect starts fresh.
                MemberCardOriginExcute.SetMemberCardExecuteDelegate(this);
                MemberCardOriginExcute.Excute();
            }
            else
            {
                MemberCardOriginExcute.Dispose();
                message.IsShowProgress = "Hidden";
                this.ShowMessage(message);
            }
        }

        #endregion

        #region CanExcute实现
        
        //是否能改卡
        private bool OnClickChangeCardCan(object d)
        {
            return true;
        }
        
        //是否能执行输入卡uid操作
        private bool OnChangeCardUidCan(object d)
        {
            return true;
        }

        #endregion


        /// <summary>
        /// Because the method is async void, callers cannot await it. Exceptions are therefore
        /// caught and only written to Debug. A null UID returns before the try, so the finally
        /// block does not run on that path.
        /// </summary>
        public async void MemberExecute(string cardUid)
        {
            if (cardUid == null)
            {
                return;
            }
            
            var message = new MessageInfo("maskLayerMemberQuery");
            try
            {
                // The returned entries are used by key: "2" is sent as CardNo and shown in
                // InputCardNo, "8" is sent as CardMagic, and "0" is the lookup key when the
                // service does not report success.
                var cardData = MemberRepository.GetCardAuthByCardUid(cardUid);
                var response = await _memberService.GetCardInfo(new Dictionary<string, string>
                {
                    {"CardUid", cardUid},
                    {"CardMagic", cardData["8"]},
                    {"CardNo", cardData["2"]},
                });

                // UID and card number are shown before the error check, so even a missing member
                // leaves the read values on screen.
                CardUid = cardUid;
                view.InputCardNo.Text = cardData["2"];
                
                // On "-1" the method returns early, but the finally block still releases the
                // reader and hides the progress mask.
                if (response["Error_code"] == "-1")
                {
                    ShowErrMsg("msg_member_not_exist");
                    return;
                }

                MemberEntity newEntiy;
                // On "0" the server copy is upserted and re-read by card number. Each list entry
                // with that CardNo is refreshed through Injure, a new entry is appended only if
                // none matched, and the match becomes SelectItem. Any other code loads the card
                // locally and leaves the list and selection unchanged.
                if (response["Error_code"] == "0")
                {
                    var memberEntity = JsonConvert.DeserializeObject<MemberEntity>(response["Data"]);
                    MemberRepository.InsertOrUpdate(memberEntity);
                    newEntiy = MemberRepository.GetByCardNo(cardData["2"]);
                    bool hasItem = false;
                    foreach (var item in SourceMemberInfo)
                    {
                        if (item.CardNo == newEntiy.CardNo)
                        {
                            item.Injure(newEntiy);
                            hasItem = true;
                        }
                    }

                    if (!hasItem)
                    {
                        SourceMemberInfo.Add(new MemberCardInfoViewModel(newEntiy));
                    }
                    SelectItem = SourceMemberInfo.FirstOrDefault(item => item.CardNo == newEntiy.CardNo);
                }
                else
                {
                    newEntiy = MemberRepository.GetMemberCardByMemberCardUid(cardData["0"]);
                }

                // When IsOnly22 is true for the member type, a message is shown and the method
                // stops before the second step and the re-search.
                bool isOnly22 = Utils.MemberType.IsOnly22((int) newEntiy.MemberType);
                if (isOnly22)
                {
                    message.Content = StringResources.Instance.Main["msg_query_member_container_mainCard_only22"];
                    this.ShowMessage(message);
                    return;
                }

                Debug.WriteLine("更改后MemberInfo = " + SelectItem);
                // GoToSecondStep reads SelectItem.MemberCardType. In the local-lookup branch this
                // is whatever was selected before, or the placeholder set by SimulateSubmitInput.
                GoToSecondStep();

                message.Content = StringResources.Instance.Main["msg_member_not_exec"];
                this.ShowMessage(message);

                // Switches to card-number mode and runs the search again with the stored card
                // number.
                IsPhoneNo = false;
                SubmitInputContent(null);
                
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("备注： 处理逻辑异常：" + e.ToString());
            }
            finally
            {
                // These steps always run after the try, so the reader is unregistered and
                // disposed, and the mask with the same name is hidden, whatever the outcome.
                MemberCardOriginExcute.SetMemberCardExecuteDelegate(null);
                MemberCardOriginExcute.Dispose();
                
                message.IsShowProgress = "Hidden";
                this.ShowMessage(message);
            }
        }

        //卡权限操作
        private void OnAuthSelectionChanged(MemberAuthViewModel d)
        {
            
            // A newly selected entry is added to SourceAuth, and the check runs against all
            // selected entries. The result does not depend on the inner loop variable. So it
            // either fails on the first selected entry, where the message is shown and d is
            // deselected and removed, or it passes for every entry.
            if (d.IsSelected)
            {
                SourceAuth.Add(d);
                var validCards = new List<MemberAuthViewModel>();
                foreach (var card in SourceAuth)
                {
                    if (card.IsSelected)
                    {
                        validCards.Add(card);
                    }
                }
                foreach (var card in SourceAuth)
                {
                    if (card.IsSelected)
                    {
                        var messageInfo = new MessageInfo("maskLayerMemberQuery");
                        messageInfo.Content = Utils.MemberCard.GetFailureInfo(SelectItem.MemberCardType, validCards);
                        if (!string.IsNullOrWhiteSpace(messageInfo.Content))
                        {
                            ShowMessage(messageInfo);
                            d.IsSelected = false;
                            SourceAuth.Remove(d);
                            break;
                        }
                    }
                }
            }
            else
            {
                SourceAuth.Remove(d);
            }
                
        }

        //错误消息
        private void ShowErrMsg(string msg, bool isSuccess = false)
        {
            // The message key is resolved through the Main string table. The message is shown
            // through the view's parent rather than this.ShowMessage, and it is centred with
            // IsOpenShow set.
            var message = new MessageInfo();
            message.Name = "maskLayerMemberQuery";
            message.Content = StringResources.Instance.Main[msg];
            message.HorizontalAlignment = HorizontalAlignment.Center;
            message.VerticalAlignment = VerticalAlignment.Center;
            message.IsOpenShow = true;
            view.TakeParent().ShowMessage(message);
        }

        //非编辑态
        private void ExitEditMode()
        {
            // An unparsable birth date is reset to today's short date, so the field holds a valid
            // date after leaving edit mode.
            if (!DateTime.TryParse(view.BirthDate.Text, out _))
            {
                view.BirthDate.Text = DateTime.Now.ToShortDateString();
            }
            
            ShowMsg("已取消更改");
        }

        //进入第二步
        private void GoToSecondStep()
        {
            // A non-null failure result for the selected card type disables the lost button. With
            // a null result it is enabled.
            var cgVisibility = Utils.MemberCard.GetFailureInfo(SelectItem.MemberCardType);
            // Shows the card info and option panels and hides the KTV and detail panels.
            view.CgpInfo.Visibility = Visibility.Visible;
            view.KtvgpInfo.Visibility = Visibility.Collapsed;
            view.detailgp.Visibility = Visibility.Collapsed;
            view.optiongp.Visibility = Visibility.Visible;
            if (cgVisibility != null)
            {
                view.BtnLost.IsEnabled = false;
            }
            else
            {
                view.BtnLost.IsEnabled = true;
            }
        }

        //进入第三步
        private void GoToThirdStep() 
        {
            view.detailgp.Visibility = Visibility.Collapsed;
            view.optiongp.Visibility = Visibility.Visible;
        }

        //进入第四步
        private void GoToFourthStep()
        {
            // The reverse of the second step: only the detail panel stays visible.
            view.KtvgpInfo.Visibility = Visibility.Collapsed;
            view.CgpInfo.Visibility = Visibility.Collapsed;
            view.detailgp.Visibility = Visibility.Visible;
            view.optiongp.Visibility = Visibility.Collapsed;
        }
        
        //关于编辑操作
        private void BeginEdit()
        { 
            // Focuses the name box and enables submit so edits can be saved.
            view.TxtName.Focus();
            view.BtnSubmit.IsEnabled = true;
            ShowMsg("开始编辑");

        }

 
        private bool CanEditMember(object d)
        {
            // Always allows editing.
            return true;
        }

        //模拟切换搜索方式点击
        private async void SimulateSwitchSearchWay(object d)
        {
            if (!MemberCardOriginExcute.IsHardWareEnable())
            {
                return;
            }

            // A true result from PreCardActionClose aborts the action. Otherwise the reader is
            // closed before the toggle and reopened afterwards.
            if (await MemberCardOriginExcute.PreCardActionClose())
            {
                return;
            }

            OnSelectInputWayCommand.Execute(null);
            
            await MemberCardOriginExcute.PostCardActionOpen();
        }
        
        //模拟搜索内容点击
        private async void SimulateSubmitInput(object d)
        {
            if (!MemberCardOriginExcute.IsHardWareEnable())
            {
                return;
            }

            // The pattern accepts only digits, including the empty string. In phone mode, a digit
            // string longer than 13 characters is treated as a card UID. For example,
            // "12345678901234" (14 digits) takes this branch, while an 11-digit phone number does
            // not.
            bool v2Reg = new Regex(@"^[0-9]*$").IsMatch(view.txtSearch.Text);
            if (IsPhoneNo && v2Reg && view.txtSearch.Text.Length > 13)
            {
                // A placeholder selection carrying the typed value ensures SelectItem is not null
                // when MemberExecute reaches GoToSecondStep without a server match.
                var card = new MemberCardInfoViewModel();
                card.CardNo = view.txtSearch.Text;
                SelectItem = card;
                // Not awaited, and it bypasses the close/open wrapping used below. MemberExecute
                // disposes the reader itself.
                MemberExecute(view.txtSearch.Text);
                return;
            }

            // Normal searches are wrapped in the same close-then-reopen sequence as the search-way
            // switch.
            if (await MemberCardOriginExcute.PreCardActionClose())
            {
                return;
            }

            OnSubmitInputCommand.Execute(null);
            
            await MemberCardOriginExcute.PostCardActionOpen();
        }
    }
}
