/*
 * Drives a room check-in dialog. The constructor creates both services, loads one room through
 * GetRoomInfo, binds the commands and starts loading guest types, guarantee types, agency and
 * credit lists. The active guest kind is held in string flags set to "Visible" or "Hidden". Those
 * flags later choose which party ids go into the order and which label OnClose writes. SubmitLogin
 * and KfLoginWithPrint both require IsEnableUse and IsSaveOk, validate the rooms and check the
 * guarantee fee, then send the flattened rooms through KfComeInCheckIn. On success OnClose stores
 * a summary in Config, closes the view and may print.
 */
using DRAROTRA;
using DRAROTRA.IServices;
using BAA01Service = DRAROTRA.IServices.BAA01Service.BAA01Service;
using static BBA01.ViewModels.KfMode.Common;
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.Views.OpenRoom2;
using BN_Base.ViewModels;
using BN_Base.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using static BN_Utils.ShowHandyControl;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfViewModel : BaseViewModel
    {
        #region PublicParam

        /// <summary>
        /// 是否按日租房
        /// </summary>
        public bool IsCheckedDay { get; set; }

        /// <summary>
        /// 是否按时租房
        /// </summary>
        public bool IsCheckedHour { get; set; }

        /// <summary>
        /// 租房时长文字颜色（时）
        /// </summary>
        public string BackColorHour { get; set; }
        /// <summary>
        /// 租房时长文字颜色（天）
        /// </summary>
        public string BackColorDay { get; set; }

        /// <summary>
        /// 当前入住时间
        /// </summary>
        public string SelectedDate { get; set; }
        /// <summary>
        /// 当前离店时间
        /// </summary>
        public string EndTime
        {
            get { return null; }
        }

        /// <summary>
        /// 当前租房天数
        /// 按时租房时，为0
        /// </summary>
        public int StayDays { get; set; }
        /// <summary>
        /// 是否显示天数
        /// </summary>
        public string IsShowDay { get; set; }
        /// <summary>
        /// 是否显示小时
        /// </summary>
        public string IsShowHour { get; set; }

        #endregion

        #region View

        /// <summary>
        /// 是否成员
        /// </summary>
        public string IsMemberType { get; set; }

        /// <summary>
        /// 是否信用住客
        /// </summary>
        public string IsCreditType { get; set; }

        /// <summary>
        /// 是否协议客户
        /// </summary>
        public string IsAgencyType { get; set; }

        /// <summary>
        /// 是否信用住客
        /// </summary>
        public string IsCreditDetail { get; set; }

        /// <summary>
        /// 会员
        /// </summary>
        public string IsMemberDetail { get; set; }

        /// <summary>
        /// 散客
        /// </summary>
        public string IsAgencyDetail { get; set; }

        /// <summary>
        /// 订单备注
        /// </summary>
        public string OrderRemark { get; set; }

        /// <summary>
        /// 员工
        /// </summary>
        public string StaffId { get; set; }
        /// <summary>
        /// 员工
        /// </summary>
        public string StaffNo { get; set; }

        /// <summary>
        /// 输入会员卡号
        /// </summary>
        public string InputMemberNo { get; set; }

        /// <summary>
        /// 协议客户No：
        /// </summary>
        public string AgencyOrderNo { get; set; }

        /// <summary>
        /// 是否人脸识别
        /// </summary>
        public bool IsCheckHandMode { get; set; }

        /// <summary>
        /// 是否视频监控
        /// </summary>
        public string IsVisHandCard { get; set; }

        /// <summary>
        /// 身份信息显示
        /// </summary>
        public string IsVisIdInfo { get; set; }

        /// <summary>
        /// 客人类型
        /// </summary>
        public ObservableCollection<KfComeTypeViewModel> SourceComeType { get; set; }

        /// <summary>
        /// 信用住客
        /// </summary>
        public ObservableCollection<KfCreditModel> SourceCredit { get; set; }

        /// <summary>
        /// 协议客户
        /// </summary>
        public ObservableCollection<KfAgencyModel> SourceAgency { get; set; }

        /// <summary>
        /// 当前客人类型
        /// </summary>
        public KfComeTypeViewModel SelectComeType { get; set; }

        /// <summary>
        /// 当前信用住客
        /// </summary>
        public KfCreditModel SelectCredit { get; set; }

        /// <summary>
        /// 当前成员
        /// </summary>
        public KfMemberModel SelectMember { get; set; }

        /// <summary>
        /// 当前散客
        /// </summary>
        public KfAgencyModel SelectAgency { get; set; }

        /// <summary>
        /// 当前担保类型
        /// </summary>
        public SysCodeModel SelectGuarantee { get; set; }

        /// <summary>
        /// 房间总数
        /// </summary>
        public int TotalRoomNum { get; set; }
        /// <summary>
        /// 房间总价
        /// </summary>
        public double TotalRoomAmount { get; set; }

        /// <summary>
        /// 押金额
        /// </summary>
        public double DepositAmount { get; set; }

        /// <summary>
        /// 当前开房列表
        /// </summary>
        public ObservableCollection<KfRoomViewModel> SourceOpenRoom { get; set; }

        /// <summary>
        /// 担保类型
        /// </summary>
        public ObservableCollection<SysCodeModel> SourceGuarantee { get; set; }

        /// <summary>
        /// 押金列表
        /// </summary>
        public ObservableCollection<KfRoomDepositViewModel> SourceKfDeposit { get; set; }

        /// <summary>
        /// 修改天数
        /// </summary>
        public DelegateCommand OnClickStayDayCommand { get; set; }

        /// <summary>
        /// 添加房间
        /// </summary>
        public DelegateCommand OnClickAddRoomCommand { get; set; }

        /// <summary>
        /// 添加押金
        /// </summary>
        public DelegateCommand OnClickDepositCommand { get; set; }

        /// <summary>
        /// 选择交班员工
        /// </summary>
        public DelegateCommand OnSelectStaffCommand { get; set; }

        /// <summary>
        /// 添加交班员工
        /// </summary>
        public DelegateCommand OnListenMemberEnterCommand { get; set; }

        /// <summary>
        /// 登录
        /// </summary>
        public DelegateCommand OnSubmitLoginCommand { get; set; }

        /// <summary>
        /// 使用会员卡
        /// </summary>
        public DelegateCommand OnUseMemberInfoCommand { get; set; }

        /// <summary>
        /// 开房并关闭界面
        /// </summary>
        public DelegateCommand OnSaveAndCloseCommand { get; set; }

        /// <summary>
        /// 开房并打印
        /// </summary>
        public DelegateCommand OnSubmitLoginWithPrintCommand { get; set; }

        /// <summary>
        /// 房间入住按钮可见
        /// </summary>
        public string IsVisSaveButton { get; set; }

        /// <summary>
        /// 取消房间变更按钮
        /// </summary>
        public string IsVisCancelButton { get; set; }

        /// <summary>
        /// 外侧背景色
        /// </summary>
        public string SnakeBackColor { get; set; }

        /// <summary>
        /// 非then内判断是否入住成功
        /// </summary>
        public bool IsSaveOk { get; set; }

        /// <summary>
        /// 开房使用可用
        /// </summary>
        public bool IsEnableUse { get; set; }

        /// <summary>
        /// 检查打印许可
        /// </summary>
        public bool IsPrint { get; set; }

        /// <summary>
        /// 打印数据
        /// </summary>
        public List<KfRoomInfoPrint> PrintData { get; set; }

        #endregion

        #region Model
        /// <summary>
        /// bba01Service
        /// </summary>
        public IBBA01Service bba01Service { get; set; }
        /// <summary>
        /// baa01Service
        /// </summary>
        public IBAA01Service baa01Service { get; set; }
        #endregion

        #region view,vm

        /// <summary>
        /// 这房间页面view
        /// </summary>
        public KfView view { get; set; }
        #endregion

        #region ConstructorMethod

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view">view</param>
        /// <param name="roomId">房1间id</param>
        public KfViewModel(KfView view, string roomId)
        {
            // Both services are built before GetRoomInfo runs, because that call reads the room
            // from bba01Service and asks baa01Service whether the come date is a business day.
            bba01Service = new BBA01Service();
            baa01Service = new BAA01Service();
            // 按照房间id 和 入住时间，获得 可用房间类型，房型，房号同时获得当前时间及几个小时后及几天后退房时间,
            // 同时获得金额
            GetRoomInfo(roomId);
            // 设置房间检查标志
            IsCheckHandMode = true;
            // The hand-card panel starts visible; the check at the end of the constructor hides it
            // when the system setting IsSingleHandCard is 0.
            IsVisHandCard = "Visible";
            // The dialog starts in daily rental: day controls show and hour controls collapse.
            // UpdateRoomNumAndAmount tests IsShowHour == "Collapsed" to choose daily pricing. The
            // submit paths test IsShowDay == "Visible" to send RentType "day", IsHour 0 and
            // StayDays, so these two strings have to stay in step.
            IsShowDay = "Visible";
            IsShowHour = "Collapsed";
            // 按天租房
            IsCheckedDay = true;
            // 自己本身
            this.view = view;
            #region ClickEvents
            // 添加房间
            OnClickAddRoomCommand = new DelegateCommand((e) =>
            {
                // Runs AddRoom; the command parameter is not used.
                AddRoom();
            });
            // 添加押金
            OnClickDepositCommand = new DelegateCommand((e) =>
            {
                // Despite the command's name, this opens the member-card panel; OnClickDeposit
                // ignores its argument and does the same steps as OnSelectStaff.
                OnClickDeposit(e);
            });
            // 选择交班员工
            OnSelectStaffCommand = new DelegateCommand((e) =>
            {
                OnSelectStaff(e);
            });
            // 添加交班员工
            OnListenMemberEnterCommand = new DelegateCommand((e) =>
            {
                // Fired when a member number is entered; the handler reads the number from the
                // view's text box, not from the command argument.
                OnListenMemberEnter(e);
            });
            // 登录
            OnSubmitLoginCommand = new DelegateCommand((e) =>
            {
                // Submits a normal check-in: KfLogin calls SubmitLogin with isHand false.
                KfLogin();
            });
            // 使用会员卡
            OnUseMemberInfoCommand = new DelegateCommand((e) =>
            {
                OnUseMemberInfo(e);
            });
            // 前台确认入住
            OnSaveAndCloseCommand = new DelegateCommand((e) =>
            {
                // Calls OnClose without submitting anything. The order itself is only sent by
                // SubmitLogin or KfLoginWithPrint, and OnClose reads RoomInfo, which those two set
                // after a successful check-in.
                OnClose();
            });
            // 登录并打印
            OnSubmitLoginWithPrintCommand = new DelegateCommand((e) =>
            {
                // Submits and, on success, closes and prints in one step, whereas SubmitLogin only
                // plays the success storyboard.
                KfLoginWithPrint();
            });
            #endregion
            #region InitialData
            // 初始化房内可选 住客类型
            KfGetComeType();
            // 按时间更新房间数据
            ChangeTypeRoomList(true);
            // 初始化客人类型为散客
            SelectComeType = this.SourceComeType.Where(g => g.ComeTypeCode == 1.ToString()).FirstOrDefault();
            //  初始化 担保类型
            GetListGuarantee();
            // 初始化协议客户列表
            GetAgencyList();
            //  初始化信用住客列表
            KfGetCreditList();
            // 更新房内类型
            ChangeComeType(1);
            // 平台Id
            StaffId = Config.staffId;
            // 重新生成客人类型列表
            this.SourceComeType = new ObservableCollection<KfComeTypeViewModel>(this.SourceComeType);

            // By this point GetListGuarantee, GetAgencyList and KfGetCreditList have only started,
            // because they are async void and not awaited, so their lists and first selections
            // arrive later. A setting of IsSingleHandCard 0 hides the hand-card panel. A setting
            // of CheckIdInfo 0 hides the identity panel. Otherwise this constructor leaves
            // IsVisIdInfo unassigned.
            if (baa01Service.GetBAA01Model().IsSingleHandCard == 0)
            {
                IsVisHandCard = "Hidden";
            }
            if (baa01Service.GetBAA01Model().CheckIdInfo == 0)
            {
                IsVisIdInfo = "Hidden";
            }
            #endregion
        }
        #endregion

        #region PublicMethod

        /// <summary>
        /// 根据房间id获得 可用房号数据，初始化房间数据相关项目
        /// </summary>
        /// <param name="roomId">房间id</param>
        public void GetRoomInfo(string roomId)
        {
            //登记人默认为当前登录员工
            StaffId = Config.staffId;
            // Looks up the room by id. A null result skips all setup and only shows a global
            // warning, leaving SourceOpenRoom as it was.
            var model = bba01Service.GetKfBaseInfoById(roomId);
            // 入住时间为当前时间，获得当前时间，及3h后时间，1天1夜后时间 如果开始时间已经是第二天则显示其他
            if (model != null)
            {
                //登记人默认为当前登录员工
                StaffId = Config.staffId;
                // SourceOpenRoom is replaced by a fresh collection that will hold just this one
                // room, so rooms from any earlier call are dropped.
                SourceOpenRoom = new ObservableCollection<KfRoomViewModel>();
                // ComeTime is read through .Value, so a returned model has to carry a come time.
                // Only the date part is kept, as yyyy-MM-dd, and JudgeIsDay is asked about the
                // span from 00:00 to 23:59 of that date.
                var tmpComeTime = model.ComeTime.Value.ToString("yyyy-MM-dd");
                // 存在营业日
                var isDay = baa01Service.JudgeIsDay(tmpComeTime + " 00:00", tmpComeTime + " 23:59");
                // The room view model gets this view model as its first argument; the second
                // argument is null here.
                var roomModel = new KfRoomViewModel(this, null);
                roomModel.BuildingName = model.BuildingName;
                roomModel.SourceRoomType = model.RoomTypeList;
                roomModel.SourceRoom = model.RoomId;
                roomModel.SelectedRoom = model.RoomId;
                roomModel.GuaranteeCode = model.GuaranteeId;
                roomModel.SourceHourOrDay = model.ContinueTime;
                // Finds the first ContinueTime entry coded "1" and then selects that same entry,
                // so the room starts on the rental length coded "1". The list has to contain such
                // an entry.
                var tmpHourOrDay = model.ContinueTime.Where(d => d.Code == "1").FirstOrDefault().Code;
                roomModel.SelectedHourOrDay = model.ContinueTime.Where(d => d.Code == tmpHourOrDay).FirstOrDefault();
                // A business day on the come date sets check-in to noon of that date, otherwise to
                // midnight: a date d becomes "d 12:00" when JudgeIsDay is true and "d 00:00" when
                // it is false.
                SelectedDate = isDay ? tmpComeTime + " 12:00" : tmpComeTime + " 00:00";
                StayDays = 1;
                // Turns the room's yes/no texts into numeric flags. AskForIdString "是" gives
                // AskForId 1; any other text gives 0. GuaranteeIdString "否" gives GuaranteeId 0;
                // any other text, null included, gives 1.
                if (roomModel.AskForIdString == "是")
                {
                    roomModel.AskForId = 1;
                }
                else
                {
                    roomModel.AskForId = 0;
                }
                if (roomModel.GuaranteeIdString == "否")
                {
                    roomModel.GuaranteeId = 0;
                }
                else
                {
                    roomModel.GuaranteeId = 1;
                }

                // 初始化是否可修改
                // 可修改
                if (roomModel.DateList.Count <= 1)
                {
                    roomModel.IsEnable = true;
                    roomModel.OriginalSelectedRoomType = roomModel.SelectedRoomType;
                }
                // 不可修改
                else
                {
                    roomModel.IsEnable = false;
                }
                // 天数
                roomModel.StayDays = 1;
                SourceOpenRoom.Add(roomModel);
                // 数据初始化完了再赋值
                GetMaxTime();
            }
            else
            {
                Growl.WarningGlobal("房间信息有误");
            }
        }

        #region 打印房间信息
        /// <summary>
        /// 打印时显示
        /// </summary>
        /// <param name="roomPrintDto"></param>
        /// <param name="roomNo"></param>
        /// <returns></returns>
        private bool ShowPrintInfo(List<KfRoomInfoPrint> roomPrintDto ,string roomNo)
        {

            // A null print list counts as a failure: an alert is shown and false is returned
            // without touching PrintData.
            if (roomPrintDto != null)
            {

                #region // 当前打印数据
                PrintData = roomPrintDto;
                // The receipt paper type comes from system setting Print002 in module Print. When
                // that value is null, it is read from the XML file named by Config.ReceiptConfig,
                // or "0.xml", under the application's base directory. The fallback is stored on
                // the returned setting object and used for the check below.
                var printPath = baa01Service.GetSysSetModel(new SysSetModel
                {
                    SetCode = "Print002",
                    SetModule = "Print"
                });
                printPath.SetValue = printPath.SetValue ?? XmlOp.Read(AppDomain.CurrentDomain.BaseDirectory + (Config.ReceiptConfig ?? "0.xml"));
                // 获得入住票小票纸类型path
                if (ReceiptPaper.CheckService.CheckPaper(printPath.SetValue))
                {
                    ReceiptPaper.CheckService.InitReceiptPrint(PrintData, roomNo, baa01Service, bba01Service);
                }
                else
                {
                    ReceiptPrint.CheckService.InitReceiptPrint(PrintData, roomNo, baa01Service, bba01Service);
                }

                #endregion
            }
            else
            {
                MessageAlert("外机可能有故障");
                return false;
            }

            return true;
        }
        #endregion
        /// <summary>
        /// 点击member管理员工
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickDeposit(object obj)
        {
            // Plays the fade-in storyboard, shows the member-card panel and starts a member search
            // with an empty key. KfGetMemberList is async void, so focus moves to the number box
            // before the list has loaded.
            view.BeginStoryboard("fadeInHandCardSd", HandoffBehavior.SnapshotAndReplace, true);
            //显示员工交班界面
            view.skMemberCard.Visibility = Visibility.Visible;

            //为交班界面获取数据
            KfGetMemberList("");
            view.txtMemberNo.Focus();
        }

        /// <summary>
        /// 点击member管理员工
        /// </summary>
        /// <param name="obj"></param>
        public void OnSelectStaff(object obj)
        {
            // Same steps as OnClickDeposit; the argument is ignored here as well.
            view.BeginStoryboard("fadeInHandCardSd", HandoffBehavior.SnapshotAndReplace, true);
            //显示员工交班界面
            view.skMemberCard.Visibility = Visibility.Visible;

            //为交班界面获取数据
            KfGetMemberList("");
            view.txtMemberNo.Focus();
        }

        /// <summary>
        /// 输入会员卡号后处理
        /// </summary>
        public async void OnListenMemberEnter(object obj)
        {
            //获得入参
            var dtoParam = new KfMemberModel();
            // The key comes from the text box rather than the command argument. The operator id
            // fills both ToOperName and StaffId, and ResetPassword is sent empty.
            dtoParam.MemberKey = view.txtMemberNo.Text;
            dtoParam.ToOperName = StaffId;
            dtoParam.StaffId = StaffId;
            dtoParam.ResetPassword = "";
            // The "CODE" control record is cleared before the server call, whether or not that
            // call then succeeds.
            baa01Service.ClearControlRecord("CODE");
            //调用服务端写访客记录
            var res = await bba01Service.MoveStaffType(dtoParam);
            // Only a true result refreshes the list, searched with the same key. A match then also
            // switches the dialog into member mode.
            if (res)
            {
                //刷新交班列表
                KfGetMemberList(dtoParam.MemberKey);
            }
        }

        /// <summary>
        /// 根据条件获得会员信息
        /// </summary>
        /// <param name="key"></param>
        public async void KfGetMemberList(string key)
        {
            var dtoParam = new KfMemberModel();
            dtoParam.MemberKey = key;
            // The search covers only today, from 00:00:00 to 23:59:59 of the local date.
            dtoParam.BeginTime = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            dtoParam.EndTime = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
            dtoParam.StaffId = StaffId;
            //调用服务端
            var model = await bba01Service.KfGetMemberList(dtoParam);
            // The first match becomes SelectMember and all six flags switch to member mode. A null
            // or empty result changes nothing, so earlier selections and flags stay.
            if (model != null && model.Count > 0)
            {
                SelectMember = model.FirstOrDefault();
                IsMemberType = "Visible";
                IsCreditType = "Hidden";
                IsAgencyType = "Hidden";
                IsMemberDetail = "Visible";
                IsCreditDetail = "Hidden";
                IsAgencyDetail = "Hidden";
            }
        }

        /// <summary>
        /// 获得信用用户
        /// </summary>
        public async void KfGetCreditList()
        {
            // 获得信用列表客户列表
            var dtoParam = new KfCreditModel();
            // An empty ItemName is sent, with the operator id as StaffId.
            dtoParam.ItemName = "";
            dtoParam.StaffId = StaffId;
            //调用服务端
            var model = await bba01Service.KfGetKfCreditList(dtoParam);
            // With results, the first entry is selected and SourceCredit is then set to a new
            // collection of the same items. The property therefore ends up as a different instance
            // that still contains the selected object. A null or empty result keeps the previous
            // list.
            if (model != null && model.Count > 0)
            {
                SourceCredit = new ObservableCollection<KfCreditModel>(model);
                SelectCredit = this.SourceCredit.FirstOrDefault();
                SourceCredit = new ObservableCollection<KfCreditModel>(SourceCredit);
            }
        }

        /// <summary>
        /// 获得散客列表
        /// </summary>
        public async void GetAgencyList()
        {

            // The filter uses an empty ItemName, the operator, Config.ruleId and AgencyState 0.
            var dtoParam = new KfAgencyModel();
            dtoParam.ItemName = "";
            dtoParam.StaffId = StaffId;
            dtoParam.RuleId = Config.ruleId;
            dtoParam.AgencyState = 0;
            //调用服务端
            var model = await bba01Service.KfGetKfAgencyList(dtoParam);
            // Same pattern as the credit list: select the first agency, then assign a copy of the
            // collection. An empty result leaves the old list.
            if (model != null && model.Count > 0)
            {
                SourceAgency = new ObservableCollection<KfAgencyModel>(model);
                SelectAgency = this.SourceAgency.FirstOrDefault();
                SourceAgency = new ObservableCollection<KfAgencyModel>(SourceAgency);
            }
        }
        /// <summary>
        /// 获得担保限制列表
        /// </summary>
        public async void GetListGuarantee()
        {
            // 获得列表
            var dtoParam = new object();
            //调用服务端
            var model = await baa01Service.KFGetListGuarantee<SysCodeModel>(dtoParam);
            // The first guarantee type becomes SelectGuarantee, which both submit paths use in the
            // guarantee fee query and in every room's Guarantee field. With no results, the
            // previous list and selection remain.
            if (model != null && model.Count > 0)
            {
                SourceGuarantee = new ObservableCollection<SysCodeModel>(model);
                SelectGuarantee = this.SourceGuarantee.FirstOrDefault();
            }
        }

        /// <summary>
        /// 清理订单定金业务
        /// </summary>
        /// <param name="ids">清理所有的</param>
        /// <returns></returns>
        public bool ClearOrderDeposit(List<string> ids)
        {
            return true;
        }
        #region 使用会员卡

        /// <summary>
        /// 使用会员卡
        /// </summary>
        /// <param name="e"></param>
        private async void OnUseMemberInfo(object e)
        {
            // 刷新担保类型
            GetListGuarantee();

            // GetListGuarantee above is not awaited, so the rooms below take the first entry of
            // the list already loaded. The identity check runs only when setting CheckIdentity is
            // 1 and the member has a phone number. The device service then checks name and id
            // number, with null turned into empty strings. A false result stops here before any
            // flag changes.
            BAA01Model baa01Model = this.baa01Service.GetBAA01Model();
            if (baa01Model.CheckIdentity == 1 && !string.IsNullOrEmpty(SelectMember.MemberPhone))
            {
                if (!ServerConfig.GetService<IDeviceService>().CheckIdentity(baa01Model, SelectMember.MemberName ?? "", SelectMember.MemberIdcard ?? ""))
                    return;
            }

            // Switches the dialog to member mode. The submit paths then send SelectMember.MemberNo
            // as VipNo, and OnClose labels the guest with "V.M:".
            IsMemberType = "Visible";
            IsCreditType = "Hidden";
            IsAgencyType = "Hidden";
            IsMemberDetail = "Visible";
            IsCreditDetail = "Hidden";
            IsAgencyDetail = "Hidden";
            this.view.rectHandlerCard.Visibility = Visibility.Hidden;
            var wasFind = false;
            // IsEnableUse is cleared first and set again only when at least one room is editable,
            // so a failed attempt blocks both submit paths until a later success.
            IsEnableUse = false;
            //使用会员卡
            foreach (KfRoomViewModel ele in this.SourceOpenRoom)
            {
                // 如果可以修改,按会员卡信息修改
                if (ele.IsEnable == true)
                {
                    // Member name, phone, id type and id number replace the room's guest fields,
                    // and the room's guarantee is reset to the first guarantee type; locked rooms
                    // keep their data.
                    ele.SelectedLinkman = SelectMember.MemberName;
                    ele.LinkmanPhone = SelectMember.MemberPhone;
                    ele.SelectedIdType = SelectMember.MemberIdType;
                    ele.InputIdNo = SelectMember.MemberIdcard;
                    ele.SelectedGuarantee = this.SourceGuarantee.FirstOrDefault();
                    ele.GuaranteeCode = this.SourceGuarantee.FirstOrDefault().SetCode;
                    wasFind = true;
                }
            }
            // With no editable room nothing was applied: an alert is shown and IsEnableUse stays
            // false.
            if (!wasFind)
            {
                MessageAlert("该房间无法修改，请进行房间切换操作", "提醒");
                return;
            }
            IsEnableUse = true;

        }

        #endregion

        #region 更新房内信息
        /// <summary>
        /// 计算最低价格及最高价格
        /// </summary>
        public void UpdateRoomNumAndAmount()
        {
            // IsShowHour "Collapsed" means daily rental. Each room's MinAmount is BaseDayPrice
            // times StayDays, e.g. 188.5 × 3 = 565.5, and the total is the sum over all rooms
            // rounded to 2 decimals. MaxAmount is left alone in this branch.
            if (IsShowHour == "Collapsed")
            {
                foreach (var item in this.SourceOpenRoom)
                {
                    item.MinAmount = item.BaseDayPrice * item.StayDays;

                }
                // 房间总价为租赁总额 + 服务总额
                TotalRoomAmount = this.SourceOpenRoom.Sum(d => d.MinAmount);
                TotalRoomAmount = Math.Round(TotalRoomAmount, 2);
                TotalRoomNum = this.SourceOpenRoom.Count();
            }
            else
            {
                // Hourly rental: each room's MinAmount becomes its BasePrice and its MaxAmount its
                // MaxHourPrice. The total first sums the base prices.
                foreach (var item in this.SourceOpenRoom)
                {
                    item.MinAmount = item.BasePrice;
                    item.MaxAmount = item.MaxHourPrice;
                }
                TotalRoomAmount = this.SourceOpenRoom.Sum(d => d.MinAmount);
                TotalRoomNum = this.SourceOpenRoom.Count();
                // Then the MaxAmount of each room whose MaxHourPrice is above 0 is added. Example:
                // base prices 60 and 80 with MaxHourPrice 30 and 0 give 140 + 30 = 170.
                var tmpInnear = this.SourceOpenRoom.Where(d => d.MaxHourPrice > 0).Select(d => d.MaxAmount).ToList();
                if (tmpInnear != null && tmpInnear.Count > 0)
                {
                    foreach (var item in tmpInnear)
                    {
                        TotalRoomAmount += item;
                    }
                }
                TotalRoomAmount = Math.Round(TotalRoomAmount, 2);
            }

        }
        #endregion 更新房间信息
        #region UpdateDepositAmount 更新定金

        /// <summary>
        /// 更新定金
        /// </summary>
        public void UpdateDepositAmount()
        {
            // 所有订金
            DepositAmount = this.SourceKfDeposit.Sum(d => d.SourcePrice).GetValueOrDefault(0);
            // The line above sums SourcePrice over all deposits. Sum skips null prices and yields
            // 0 for an empty list, so DepositAmount is never null. The result is rounded to 2
            // decimals, e.g. 300 + 150.456 becomes 450.46.
            DepositAmount = Math.Round(DepositAmount, 2);
        }
        #endregion

        /// <summary>
        /// 登录
        /// </summary>
        public void KfLogin()
        {
            // isHand false is passed on to GetComeOutTicketByNo; KfLoginWithPrint also passes
            // false there.
            SubmitLogin(false);
        }

        /// <summary>
        /// 登录
        /// </summary>
        private async void SubmitLogin(bool isHand)
        {
            // Nothing happens unless both IsEnableUse and IsSaveOk are true. IsEnableUse comes
            // from OnUseMemberInfo, and each exit after the validation sets IsSaveOk to true.
            if (IsEnableUse && IsSaveOk)
            {
                // IsManyLine returning true ends the attempt; this method then shows no message
                // and plays no storyboard.
                if (IsManyLine())
                {
                    return;
                }
                // 前提,验证所有房间是否可用且不重复使用
                if (!string.IsNullOrEmpty(VerificationAll()))
                {
                    MessageAlert(VerificationAll());
                    IsSaveOk = true;
                    this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);
                    return;
                }

                // 当前预抵数不为0，重置状态
                if (baa01Service.GetComeOutTicketByNo(isHand, this.SourceOpenRoom.FirstOrDefault().BookRoomNo) == false)
                {
                    IsSaveOk = true;
                    this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);
                    return;
                }
                // 担保费查询在数量查询之前，不然会检查会员年卡之类不减数量且先扣取担保费
                else
                {
                    // The guarantee fee query sends: the selected guarantee code; SelectedDate as
                    // both come times; the summed room Num; and EndTime. It also sends hour flag 0
                    // with StayDays in day mode, or hour flag 1 with 0 in hour mode, plus the
                    // configured staff code and password.
                    var reslt = await bba01Service.KfGuaranteeAmt(new { GuaranteeValue = SelectGuarantee.SetCode, GuaranteeComeTime = this.SelectedDate, GuaranteeComeNum = this.SourceOpenRoom.Sum(d => d.Num), ComeTime = this.SelectedDate, RicheTime = this.EndTime, GuaranteeTimeHour = this.IsShowDay == "Visible" ? 0 : 1, GuaranteeNum = (this.IsShowDay == "Visible" ? this.StayDays : 0), StaffId = Config.StaffCode, StaffPass = Config.PassWord });
                    // Only Status 201 lets the check-in go on. Status 200 calls ClearOrderDeposit
                    // with the returned order id, shows rectHandlerCard and stops without a
                    // message. Any other status shows the returned message, shows rectHandlerCard
                    // and stops.
                    if (reslt.Status == 200)
                    {
                        // 退订订金	
                        ClearOrderDeposit(new List<string>() { reslt.Data.OrderId.ToString() });
                        // 重置状态
                        IsSaveOk = true;
                        this.view.rectHandlerCard.Visibility = Visibility.Visible;
                        return;
                    }
                    // 并提示担保费太高，不能入住。
                    else if (reslt.Status != 201)
                    {
                        MessageAlert(reslt.Msg);
                        // 重置状态
                        IsSaveOk = true;
                        this.view.rectHandlerCard.Visibility = Visibility.Visible;
                        return;
                    }
                }

                // From here the order is assembled: the storyboard starts, and then each room adds
                // one row to orderDetailParams and one piece to each of eight joined strings.
                this.view.BeginStoryboard("openRoomAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);
                // 服务端传参字典
                var orderDetailParams = new System.Collections.Generic.List<dynamic>();
                // Each piece is appended with a trailing separator, a space for most strings and
                // "_" for remarks. Each joined string later drops its last character, so rooms 101
                // and 102 give "101 102 " and then "101 102". CardType also gets "$" appended
                // after that trim.
                StringBuilder houseId = new StringBuilder();
                StringBuilder houseName = new StringBuilder();
                StringBuilder iDName = new StringBuilder();
                StringBuilder iDNo = new StringBuilder();

                StringBuilder remarks = new StringBuilder();
                StringBuilder InRoomTime = new StringBuilder();
                StringBuilder IsPhone = new StringBuilder();
                StringBuilder preMoney = new StringBuilder();
                foreach (KfRoomViewModel ele in this.SourceOpenRoom)
                {
                    // 用@：分割，房间id， 房间名称 , 客户名称 ， 客户格式， 客户证件号码 ， 备注 订单备注 + 交易备注每个房间下划线，确认入住时间，IsPhone，reation多房间入住
                    houseId.Append(ele.SelectedRoomNum.RoomId + " ");
                    houseName.Append(ele.SelectedRoomNum.RoomName + " ");
                    // CommenName repeats the guest type code once per room, and the same parsed
                    // code becomes each detail row's Num; a non-numeric ComeTypeCode makes
                    // int.Parse throw.
                    iDName.Append(int.Parse(SelectComeType.ComeTypeCode) + " ");

                    // Id type "0" is sent when the credit panel is shown, or when the agency panel
                    // is shown and the guest type has IsCredit true. Otherwise the room's chosen
                    // id type code is sent.
                    iDNo.Append((IsCreditType == "Visible" || (IsAgencyType == "Visible" && SelectComeType.IsCredit == true) ? "0" : ele.SelectedIdType.SetCode) + " ");

                    // Each room's remark becomes the room remark, four spaces, the order remark
                    // and "_". An empty value is replaced by "空", e.g. "late arrival    空_".
                    remarks.Append((string.IsNullOrEmpty(ele.SelectedRemark) ? "空" : ele.SelectedRemark) + "    " + (string.IsNullOrEmpty(OrderRemark) ? "空" : OrderRemark) + "_");
                    InRoomTime.Append(ele.ComeInTime + " ");
                    IsPhone.Append(ele.IsGuaranteeOrHandCard + " ");
                    preMoney.Append(ele.DeduckAmount + " ");
                    // Detail rows use the room's ComeInTime, falling back to SelectedDate when it
                    // is empty, and per-room StayDays in day mode or 1 in hour mode. DepositAmount
                    // is the room's MinAmount, and the selected guarantee code fills both
                    // OrderGuaranteeRule and Guarantee. The order's VipNo and isBlackVip come from
                    // the first shown panel among member, credit and agency, else the text "null".
                    orderDetailParams.Add(new
                    {
                        RoomId = ele.SelectedRoomNum.RoomId,
                        RoomName = ele.SelectedRoomNum.RoomName,
                        RoomTypeId = ele.SelectedRoomNum.RoomType,
                        RoomTypeName = ele.SelectedRoomNum.RoomTypeName,
                        // 开房模式，房间数量 
                        Num = (int)int.Parse(SelectComeType.ComeTypeCode),
                        // 在住             
                        ComeInTime = string.IsNullOrEmpty(ele.ComeInTime) ? this.SelectedDate : ele.ComeInTime,
                        // 默认押金
                        DepositAmount = ele.MinAmount,
                        // 默认天数
                        Days = this.IsShowDay == "Visible" ? ele.StayDays : 1,
                        // 计时频率
                        TimFre = 1,
                        // 预抵需要押金
                        BookDeposit = 0,
                        ContinueName = ele.SelectedHourOrDay.Name,
                        ContinueTime = ele.SelectedHourOrDay.Code,
                        OrderGuaranteeRule = SelectGuarantee.SetCode,

                        // 期望离店时间，如果按时房需用户挑选，按日房为下一日当日时间
                        OrderExptLeave = this.IsShowDay == "Visible" ? ele.ComeOutTime : ele.ComeOutTime,
                        StaffId = StaffId,
                        // 退订成功了
                        DepositReturn = true,
                        Guarantee = SelectGuarantee.SetCode,
                    });
                }
                // 构建Json
                var oneOrder = new
                {
                    // 期望入住时间，时开房时为2018-04-07 18:03，天开房时为 2018-04-07 00:00
                    OrderComeTime = this.SelectedDate,
                    // agencyOrderNo?   null:发展代理     IsEdit:编辑代理     Other:协议代理
                    AgencyOrderType = "null",
                    // 协议代理No
                    AgencyOrderNo = AgencyOrderNo,
                    // pmsSource int pmsSource, 确认pms来源   0: Pms   1：微信自助机  2:新pms的Web端登记
                    PmsSource = 2,

                    // 订单备注
                    OrderRemark = OrderRemark,
                    // 度假房为2.0
                    KfMode = 2.0,
                    // 默认1
                    Order_Type = 1,
                    // 输入卡号
                    VipCardNo = InputMemberNo,
                    // 房间数量
                    TotalNum = HandlerTotalNum,
                    // 房间总价
                    TotalAmount = HandlerTotalAmout,
                    // 按时按天
                    IsHour = this.IsShowDay == "Visible" ? 0 : 1,
                    // 天数
                    Days = this.IsShowDay == "Visible" ? this.StayDays : 0,
                    // 操作员
                    StaffId = StaffId,
                    // PMSCode
                    PmsCode = Config.PmsCode,
                    // 登录码
                    PcCode = Config.DeviceId,
                    // 定金列表
                    DepositList = this.SourceKfDeposit.ToList(),
                    // 押金总额
                    DepositAmount = DepositAmount,
                    // 房间列表
                    RoomList = SourceOpenRoom,

                    // 租赁类型                        
                    HouseTpye = SelectComeType.ComeTypeCode,
                    NumType = SelectComeType.ComeTypeCode,
                    RentType = (IsShowDay == "Visible" ? "day" : "hour"),
                    // 所属会员
                    VipNo = (IsMemberDetail == "Visible") ? SelectMember.MemberNo : (IsCreditDetail == "Visible" ? SelectCredit.AgencyId : (IsAgencyDetail == "Visible" ? SelectAgency.AgencyId : "null")),
                    // 输入卡号
                    isBlackVip = IsMemberDetail == "Visible" ? InputMemberNo : (IsCreditDetail == "Visible" ? SelectCredit.AgencyNo : (IsAgencyDetail == "Visible" ? SelectAgency.AgencyId : "null")),
                    // 白/黑名单
                    blackStyle = "null",

                    // 房间相关
                    RoomId = houseId.ToString().Substring(0, houseId.Length - 1),
                    RoomName = houseName.ToString().Substring(0, houseName.Length - 1),
                    // 证件
                    CommenName = iDName.ToString().Substring(0, iDName.Length - 1),
                    CardType = iDNo.ToString().Substring(0, iDNo.Length - 1) + "$",
                    Remark = remarks.ToString().Substring(0, remarks.Length - 1),
                    // 确认入住时间
                    InRoomTime = InRoomTime.ToString().Substring(0, InRoomTime.Length - 1),
                    // 是否手机短信
                    IsPhone = IsPhone.ToString().Substring(0, IsPhone.Length - 1),
                    // 预抵押金
                    PreMoney = preMoney.ToString().Substring(0, preMoney.Length - 1),
                    // 房间类型
                    RoomTypeName = (IsCreditDetail == "Visible" ? SelectCredit.AgencyType : (IsAgencyDetail == "Visible" ? SelectAgency.AgencyArea : "null")),
                    IsRegisterIDCard = 0,
                    // 当前时间
                    AccDate = baa01Service.GetBusinessDate(),
                    // 租赁时段
                    // 长长
                    HoldTime = "99-99"
                };
                // 调用服务端

                var result = await bba01Service.KfComeInCheckIn(oneOrder, orderDetailParams);

                // 重置状态
                IsSaveOk = true;
                // IsSaveOk was reset above whatever the result. On Status 200 the print list,
                // RoomInfo and the server's IsPrint flag are kept and the success storyboard
                // plays. Closing and printing are left to OnClose, for example through
                // OnSaveAndCloseCommand.
                if (result.Status == 200)
                {
                    // 前台确认入住成功
                    // 成功要关闭展示的,关闭界面前可以自动打印
                    PrintData = result.Data.KfRoomInfoPrint;
                    RoomInfo = result.Data;
                    Common.Config.EnterContinue = true;
                    IsPrint = result.Data.IsPrint;

                    this.view.BeginStoryboard("openRoomAllBusinessSucceedSd", HandoffBehavior.SnapshotAndReplace, true);
                }
                else
                {
                    // Failures are told apart by the returned Msg. "11061" and "13320" get fixed
                    // alerts. A result whose ToString contains the super-admin login text shows
                    // its Msg. Anything else goes to ShowErrMsg, and every branch then plays the
                    // fade-out storyboard.
                    if (result.Msg == "11061")
                    {
                        MessageAlert("发票信息为空5", "提醒");
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);
                    }
                    else if (result.Msg == "13320")
                    {
                        MessageAlert("会员余额不足", "提醒");
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    }
                    else if (result.ToString().Contains("超管用户请先登录系统"))
                    {
                        MessageAlert($"{result.Msg}", "提醒");
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    }
                    else
                    {
                        ShowErrMsg(result.Msg);
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    }
                }

            }

        }
        /// <summary>
        /// Same flow as SubmitLogin with isHand fixed to false. Its detail rows, though, always use
        /// SelectedDate as ComeInTime, each room's own GuaranteeCode as OrderGuaranteeRule, and
        /// EndTime as OrderExptLeave.
        /// </summary>
        private async void KfLoginWithPrint()
        {
            if (IsEnableUse && IsSaveOk)
            {
                if (IsManyLine())
                {
                    return;
                }
                // 前提,验证所有房间是否可用且不重复使用
                if (!string.IsNullOrEmpty(VerificationAll()))
                {
                    MessageAlert(VerificationAll());
                    IsSaveOk = true;
                    this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    return;
                }

                // 当前预抵数不为0，重置状态
                if (baa01Service.GetComeOutTicketByNo(false, this.SourceOpenRoom.FirstOrDefault().BookRoomNo) == false)
                {
                    IsSaveOk = true;
                    this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);
                    return;
                }
                // 担保费查询在数量查询之前，不然会检查会员年卡之类不减数量且先扣取担保费
                else
                {
                    var reslt = await bba01Service.KfGuaranteeAmt(new { GuaranteeValue = SelectGuarantee.SetCode, GuaranteeComeTime = this.SelectedDate, GuaranteeComeNum = this.SourceOpenRoom.Sum(d => d.Num), ComeTime = this.SelectedDate, RicheTime = this.EndTime, GuaranteeTimeHour = this.IsShowDay == "Visible" ? 0 : 1, GuaranteeNum = (this.IsShowDay == "Visible" ? this.StayDays : 0), StaffId = Config.StaffCode, StaffPass = Config.PassWord });
                    if (reslt.Status == 200)
                    {
                        // 退订订金	
                        ClearOrderDeposit(new List<string>() { reslt.Data.OrderId.ToString() });
                        // 重置状态
                        IsSaveOk = true;
                        this.view.rectHandlerCard.Visibility = Visibility.Visible;
                        return;
                    }
                    // 并提示担保费太高，不能入住。
                    else if (reslt.Status != 201)
                    {
                        MessageAlert(reslt.Msg);
                        // 重置状态
                        IsSaveOk = true;
                        this.view.rectHandlerCard.Visibility = Visibility.Visible;
                        return;
                    }
                }

                this.view.BeginStoryboard("openRoomAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);
                // 服务端传参字典
                var orderDetailParams = new System.Collections.Generic.List<dynamic>();
                StringBuilder houseId = new StringBuilder();
                StringBuilder houseName = new StringBuilder();
                StringBuilder iDName = new StringBuilder();
                StringBuilder iDNo = new StringBuilder();

                StringBuilder remarks = new StringBuilder();
                StringBuilder InRoomTime = new StringBuilder();
                StringBuilder IsPhone = new StringBuilder();
                StringBuilder preMoney = new StringBuilder();
                foreach (KfRoomViewModel ele in this.SourceOpenRoom)
                {
                    // 用@：分割，房间id， 房间名称 , 客户名称 ， 客户格式， 客户证件号码 ， 备注 订单备注 + 交易备注每个房间下划线，确认入住时间，IsPhone，reation多房间入住
                    houseId.Append(ele.SelectedRoomNum.RoomId + " ");
                    houseName.Append(ele.SelectedRoomNum.RoomName + " ");
                    iDName.Append(int.Parse(SelectComeType.ComeTypeCode) + " ");

                    iDNo.Append((IsCreditType == "Visible" || (IsAgencyType == "Visible" && SelectComeType.IsCredit == true) ? "0" : ele.SelectedIdType.SetCode) + " ");

                    remarks.Append((string.IsNullOrEmpty(ele.SelectedRemark) ? "空" : ele.SelectedRemark) + "    " + (string.IsNullOrEmpty(OrderRemark) ? "空" : OrderRemark) + "_");
                    InRoomTime.Append(ele.ComeInTime + " ");
                    IsPhone.Append(ele.IsGuaranteeOrHandCard + " ");
                    preMoney.Append(ele.DeduckAmount + " ");
                    orderDetailParams.Add(new
                    {
                        RoomId = ele.SelectedRoomNum.RoomId,
                        RoomName = ele.SelectedRoomNum.RoomName,
                        RoomTypeId = ele.SelectedRoomNum.RoomType,
                        RoomTypeName = ele.SelectedRoomNum.RoomTypeName,
                        // 开房模式，房间数量 
                        Num = (int)int.Parse(SelectComeType.ComeTypeCode),
                        // 在住             
                        ComeInTime = this.SelectedDate,
                        // 默认押金
                        DepositAmount = ele.MinAmount,
                        // 默认天数
                        Days = this.IsShowDay == "Visible" ? ele.StayDays : 1,
                        // 计时频率
                        TimFre = 1,
                        // 预抵需要押金
                        BookDeposit = 0,
                        ContinueName = ele.SelectedHourOrDay.Name,
                        ContinueTime = ele.SelectedHourOrDay.Code,
                        OrderGuaranteeRule = ele.GuaranteeCode,

                        // 期望离店时间，如果按时房需用户挑选，按日房为下一日当日时间
                        OrderExptLeave = this.EndTime,
                        StaffId = StaffId,
                        // 退订成功了
                        DepositReturn = true,
                        Guarantee = SelectGuarantee.SetCode,
                    });
                }
                // 构建Json
                var oneOrder = new
                {
                    // 期望入住时间，时开房时为2018-04-07 18:03，天开房时为 2018-04-07 00:00
                    OrderComeTime = this.SelectedDate,
                    // agencyOrderNo?   null:发展代理     IsEdit:编辑代理     Other:协议代理
                    AgencyOrderType = "null",
                    // 协议代理No
                    AgencyOrderNo = AgencyOrderNo,
                    // pmsSource int pmsSource, 确认pms来源   0: Pms   1：微信自助机  2:新pms的Web端登记
                    PmsSource = 2,

                    // 订单备注
                    OrderRemark = OrderRemark,
                    // 度假房为2.0
                    KfMode = 2.0,
                    // 默认1
                    Order_Type = 1,
                    // 输入卡号
                    VipCardNo = InputMemberNo,
                    // 房间数量
                    TotalNum = HandlerTotalNum,
                    // 房间总价
                    TotalAmount = HandlerTotalAmout,
                    // 按时按天
                    IsHour = this.IsShowDay == "Visible" ? 0 : 1,
                    // 天数
                    Days = this.IsShowDay == "Visible" ? this.StayDays : 0,
                    // 操作员
                    StaffId = StaffId,
                    // PMSCode
                    PmsCode = Config.PmsCode,
                    // 登录码
                    PcCode = Config.DeviceId,
                    // 定金列表
                    DepositList = this.SourceKfDeposit.ToList(),
                    // 押金总额
                    DepositAmount = DepositAmount,
                    // 房间列表
                    RoomList = SourceOpenRoom,

                    // 租赁类型                        
                    HouseTpye = SelectComeType.ComeTypeCode,
                    NumType = SelectComeType.ComeTypeCode,
                    RentType = (IsShowDay == "Visible" ? "day" : "hour"),
                    // 所属会员
                    VipNo = (IsMemberDetail == "Visible") ? SelectMember.MemberNo : (IsCreditDetail == "Visible" ? SelectCredit.AgencyId : (IsAgencyDetail == "Visible" ? SelectAgency.AgencyId : "null")),
                    // 输入卡号
                    isBlackVip = IsMemberDetail == "Visible" ? InputMemberNo : (IsCreditDetail == "Visible" ? SelectCredit.AgencyNo : (IsAgencyDetail == "Visible" ? SelectAgency.AgencyId : "null")),
                    // 白/黑名单
                    blackStyle = "null",

                    // 房间相关
                    RoomId = houseId.ToString().Substring(0, houseId.Length - 1),
                    RoomName = houseName.ToString().Substring(0, houseName.Length - 1),
                    // 证件
                    CommenName = iDName.ToString().Substring(0, iDName.Length - 1),
                    CardType = iDNo.ToString().Substring(0, iDNo.Length - 1) + "$",
                    Remark = remarks.ToString().Substring(0, remarks.Length - 1),
                    // 确认入住时间
                    InRoomTime = InRoomTime.ToString().Substring(0, InRoomTime.Length - 1),
                    // 是否手机短信
                    IsPhone = IsPhone.ToString().Substring(0, IsPhone.Length - 1),
                    // 预抵押金
                    PreMoney = preMoney.ToString().Substring(0, preMoney.Length - 1),
                    // 房间类型
                    RoomTypeName = (IsCreditDetail == "Visible" ? SelectCredit.AgencyType : (IsAgencyDetail == "Visible" ? SelectAgency.AgencyArea : "null")),
                    IsRegisterIDCard = 0,
                    // 当前时间
                    AccDate = baa01Service.GetBusinessDate(),
                    // 租赁时段
                    // 长长
                    HoldTime = "99-99"
                };
                // 调用服务端
                var result = await bba01Service.KfComeInCheckIn(oneOrder, orderDetailParams);

                // 重置状态
                IsSaveOk = true;
                // On success IsEnableUse is cleared, so neither submit path can run again. IsPrint
                // is forced to true whatever the server says, and OnClose runs at once, so the
                // receipt prints when clickTime is at most 1.
                if (result.Status == 200)
                {
                    // 前台确认入住成功
                    // 成功要关闭展示的,关闭界面前可以自动打印
                    IsEnableUse = false;

                    PrintData = result.Data.KfRoomInfoPrint;
                    RoomInfo = result.Data;

                    Common.Config.EnterContinue = true;
                    IsPrint = true;
                    OnClose();

                }
                else
                {
                    // Error handling matches SubmitLogin except for the alert text shown for
                    // "11061".
                    if (result.Msg == "11061")
                    {
                        MessageAlert("发票信息为空34", "提醒");
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    }
                    else if (result.Msg == "13320")
                    {
                        MessageAlert("会员余额不足", "提醒");
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    }
                    else if (result.ToString().Contains("超管用户请先登录系统"))
                    {
                        MessageAlert($"{result.Msg}", "提醒");
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    }
                    else
                    {
                        ShowErrMsg(result.Msg);
                        this.view.BeginStoryboard("fadeOutAllBusinessSd", HandoffBehavior.SnapshotAndReplace, true);

                    }
                }

            }

        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void OnClose()
        {
            // Closing counts one more print in KfCheckIo.KfPrintNum and writes a summary into
            // Config before the view closes.
            KfCheckIo.KfPrintNum += 1;
            // 房间地址给服务端进行进度更新
            Config.EnterContinue = false;
            // The occupant label uses the same panel order as VipNo. The member name gets "V.M:",
            // the credit name "C.U:" and the agency name "Mr:"; otherwise the label is "散客:"
            // alone.
            Config.ChangeOccupied = (IsMemberDetail == "Visible" ? "V.M:" + SelectMember.MemberName : (IsCreditDetail == "Visible" ? "C.U:" + SelectCredit.AgencyName : (IsAgencyDetail == "Visible" ? "Mr:" + SelectAgency.AgencyName : "散客:")));
            // The stay text depends on the mode. With 2 days in day mode it reads "  2天   "
            // followed by SelectedDate, two spaces and EndTime. In hour mode "按小时" replaces the
            // day count.
            Config.ChangeStayDays = "  " + ((IsShowDay == "Visible" ? StayDays.ToString() + "天" : "按小时")) + "   " + this.SelectedDate + "  " + this.EndTime;
            // RoomInfo must already be set by a successful check-in, since its RoomNo is read here
            // and again for printing.
            Config.ChangeRoom = this.RoomInfo.RoomNo;
            Config.RichTip = true;
            Config.KfVedioState = 1;
            // 清空摄像头照片路径
            KfLogisticsControl.cameraHtmlPath = null;
            // The camera photo path is cleared before the view closes. Printing runs after Close,
            // using the PrintData and RoomInfo kept on this view model.
            view.Close();

            // 若退单则保持出现界面
            if (IsPrint == true && clickTime <= 1)
            {
                // Printing happens only when IsPrint is true and clickTime is at most 1. It first
                // hides the check-in screen flag and sets the multi-room and check-in-success
                // flags in Config.
                Common.Config.KfCheckInIsShow = false;
                Common.Config.IsCheckedMultRoom = true;
                Config.IsCheckInSuccess = true;
                ShowPrintInfo(this.PrintData, this.RoomInfo.RoomNo);
            }
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        public void ShowErrMsg(string msg, bool flg = false)
        {
            // The message storyboard always plays. With flg true the text goes to a global Growl
            // warning; otherwise it goes into the dialog's TxtGridMessage box. Both submit paths
            // call this without flg.
            view.BeginStoryboard("PopMessageShowBox", HandoffBehavior.SnapshotAndReplace, true);
            if (flg)
            {
                Growl.WarningGlobal(msg);
            }
            else
            {
                view.TxtGridMessage.Text = msg;
            }

        }
        #endregion
    }
}
