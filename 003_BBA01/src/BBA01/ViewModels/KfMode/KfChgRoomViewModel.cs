/*
 * Drives a WPF dialog that moves an occupied room's stay to another room, or gives the stay a
 * temporary price. The constructor takes the view and the current stay (model), creates the
 * service, wires the commands and loads the room plans. Lookup lists for arrival type, credit
 * vouchers, agencies, change reasons and guarantee types come from the service. When the service
 * returns an empty list, a one-item fallback list is used instead, and the lists reach the bound
 * properties through Dispatcher. OnSubmit validates the selections, asks whether the old room is
 * clean and hands off to SubmitAssignChange, which sends one change record and closes the view.
 */
using BBA01.IServices;
using BBA01.Models;
using BBA01.Services;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Services;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace BBA01.ViewModels.KfMode
{
    public partial class KfChgRoomViewModel : BaseViewModel
    {
        #region  实体类

        /// <summary>
        /// The stay being changed. Its RoomNo, RoomTypeNo, ArriDate, LeaveDate and prices feed the
        /// remark text, the plan lookup, TimeJudgement and the submitted record.
        /// </summary>
        private KfDRoomModel _model;

        public KfDRoomModel model
        {
            get { return _model; }
            set { _model = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 选择宾客
        /// </summary>
        public string IsVisMember
        {
            // Computed from SelectComeType with no backing field, so bindings only see a new value
            // when OnChgOpenType raises "IsVisMember". Setting SelectComeType alone does not
            // notify it. The result is Yes only for "MEMBER", and No when nothing is selected.
            get { return this.SelectComeType != null && this.SelectComeType.OrderTypeNo == "MEMBER" ? NoticeConst.Yes : NoticeConst.No; }

        }

        /// <summary>
        /// 信用凭证选择
        /// </summary>
        public string IsVisCredit
        {
            // Same pattern as IsVisMember, for the "CREDIT" type. It is refreshed only when
            // OnChgOpenType raises its name.
            get { return this.SelectComeType != null && this.SelectComeType.OrderTypeNo == "CREDIT" ? NoticeConst.Yes : NoticeConst.No; }

        }


        /// <summary>
        /// 协议单位选择
        /// </summary>
        public string IsVisAgency
        {
            // Same pattern as IsVisMember, for the "AGENCY" type, and also refreshed by
            // OnChgOpenType.
            get { return this.SelectComeType != null && this.SelectComeType.OrderTypeNo == "AGENCY" ? NoticeConst.Yes : NoticeConst.No; }


        }

        /// <summary>
        /// 宾客弹出窗体显示
        /// </summary>
        private string _IsVisSelectMember;

        /// <summary>
        /// Starts null. OnChgOpenType sets it to Yes for "MEMBER". It goes back to No when a member
        /// lookup finds a match or when OnClickPop runs.
        /// </summary>
        public string IsVisSelectMember
        {
            get { return _IsVisSelectMember; }
            set { _IsVisSelectMember = value; RaisePropertyChanged(); }

        }

        /// <summary>
        /// 信用凭证弹出窗体显示
        /// </summary>
        private string _IsVisSelectCredit;

        /// <summary>
        /// Set to Yes by OnChgOpenType for "CREDIT". Only OnClickPop sets it back to No.
        /// </summary>
        public string IsVisSelectCredit
        {
            get { return _IsVisSelectCredit; }
            set { _IsVisSelectCredit = value; RaisePropertyChanged(); }

        }


        /// <summary>
        /// 协议单位弹出窗体显示
        /// </summary>
        private string _IsVisSelectAgency;

        /// <summary>
        /// Set to Yes by OnChgOpenType for "AGENCY" and cleared only by OnClickPop.
        /// </summary>
        public string IsVisSelectAgency
        {
            get { return _IsVisSelectAgency; }
            set { _IsVisSelectAgency = value; RaisePropertyChanged(); }

        }

        /// <summary>
        /// The search key passed to KfGetMemberList. It is overwritten with the found member's
        /// MemberNo when a lookup succeeds, and left as typed when nothing matches.
        /// </summary>
        private string _InputMemberNo;
        /// <summary>
        /// 客账户输入
        /// </summary>
        public string InputMemberNo
        {
            get { return _InputMemberNo; }
            set { _InputMemberNo = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Defaults to true. TimeJudgement switches on it, and IsShowDay and IsShowHour are derived
        /// from it.
        /// </summary>
        private bool _IsAllDayType = true;

        /// <summary>
        /// 开门方式  是否全天钟点房
        /// </summary>
        public bool IsAllDayType
        {
            get { return _IsAllDayType; }
            // IsShowDay and IsShowHour have no backing fields, so both names are raised here.
            // Without that, bindings to them would keep showing the old value after the flag
            // changes.
            set { _IsAllDayType = value; RaisePropertyChanged(); RaisePropertyChanged("IsShowDay"); RaisePropertyChanged("IsShowHour"); }
        }

        /// <summary>
        /// Label for the chosen arrival type's popup, set in OnChgOpenType to match the selected
        /// OrderTypeNo.
        /// </summary>
        private string _OpenTypeName;
        /// <summary>
        /// 开门方式名称
        /// </summary>
        public string OpenTypeName
        {
            get { return _OpenTypeName; }
            set { _OpenTypeName = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 助记类型名称
        /// </summary>
        public string MemberType
        {
            get
            {
                // A value is returned only when every condition holds: the type is "MEMBER", a
                // member is selected and its GroupNo is not null. Any other case gives an empty
                // string rather than null, unlike the neighbouring name properties.
                if (this.SelectComeType == null || this.SelectComeType.OrderTypeNo != "MEMBER" || this.SelectMember == null || this.SelectMember.GroupNo == null)
                {
                    return "";
                }
                return this.SelectMember.cardType;
            }

        }

        /// <summary>
        /// 助记内容名称
        /// </summary>
        public string MemberName
        {
            // Null when no member is selected. KfGetMemberList raises "MemberName" after it
            // changes SelectMember.
            get { return this.SelectMember == null ? null : this.SelectMember.MemberName; }
        }


        /// <summary>
        /// 信用凭证名称
        /// </summary>
        public string CreditName
        {
            // Null without a voucher. The submit handlers raise it for "CREDIT" once a voucher has
            // been chosen.
            get { return this.SelectCredit == null ? null : this.SelectCredit.CreditName; }
        }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string InteName
        {
            get
            {
                // Takes the unit name from whichever source matches the arrival type: member,
                // credit voucher or agency. For example, with type "CREDIT" and an agency also
                // selected, the agency is ignored and the voucher's InteName is returned. An
                // unknown type or no type gives null.
                if (this.SelectComeType == null)
                {
                    return null;
                }
                switch (this.SelectComeType.OrderTypeNo)
                {
                    case "MEMBER":
                        return this.SelectMember == null ? null : this.SelectMember.InteName;
                    case "CREDIT":
                        return this.SelectCredit == null ? null : this.SelectCredit.InteName;
                    case "AGENCY":
                        return this.SelectAgency == null ? null : this.SelectAgency.InteName;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// 单位编号
        /// </summary>
        public string InteNo
        {
            get
            {
                // Same routing as InteName. This is the value SubmitAssignChange sends as InteNo,
                // so the submitted unit always comes from the source matching SelectComeType.
                if (this.SelectComeType == null)
                {
                    return null;
                }
                switch (this.SelectComeType.OrderTypeNo)
                {
                    case "MEMBER":
                        return this.SelectMember == null ? null : this.SelectMember.InteNo;
                    case "CREDIT":
                        return this.SelectCredit == null ? null : this.SelectCredit.InteNo;
                    case "AGENCY":
                        return this.SelectAgency == null ? null : this.SelectAgency.InteNo;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// 担保类型
        /// </summary>
        public string WarrTypeName
        {
            // Shows vals of the selected guarantee entry, while SubmitAssignChange sends its code.
            get { return this.SelectGuarantee == null ? null : this.SelectGuarantee.vals; }
        }


        /// <summary>
        /// Defaults to true, but OnSubmit overwrites it from the yes/no dialog before every
        /// submission. It is sent as IsClean.
        /// </summary>
        private bool _IsCleanChecked = true;
        /// <summary>
        /// 是否整理房
        /// </summary>
        public bool IsCleanChecked
        {
            get { return _IsCleanChecked; }
            set { _IsCleanChecked = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Null until OnChgOpenType first runs. That null is what sends OnChgOpenType down its
        /// loading branch instead of opening a popup.
        /// </summary>
        private ObservableCollection<KfComeTypeModel> _SourceComeType;

        /// <summary>
        /// 来店方式源
        /// </summary>
        public ObservableCollection<KfComeTypeModel> SourceComeType
        {
            get { return _SourceComeType; }
            set { _SourceComeType = value; RaisePropertyChanged(); }
        }


        /// <summary>
        /// The setter raises only its own name. Dependent properties such as IsVisMember, InteName
        /// and MemberType are refreshed by the command handlers, not here.
        /// </summary>
        private KfComeTypeModel _SelectComeType;

        /// <summary>
        /// 来店方式选中项
        /// </summary>
        public KfComeTypeModel SelectComeType
        {
            get { return _SelectComeType; }
            set { _SelectComeType = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// The target room. Both submit handlers require it, and OnClickSelect and
        /// SubmitAssignChange read its code.
        /// </summary>
        private RoomModel _SelectRoom;
        /// <summary>
        /// 房间号
        /// </summary>
        public RoomModel SelectRoom
        {
            get { return _SelectRoom; }
            set { _SelectRoom = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomName
        {
            get
            {
                if (this.SelectRoom == null)
                {
                    return null;
                }
                // A room whose dirtyFlg is "1" gets a prefix before its code. For example, code
                // "8203" reads "[脏房]8203" when dirty and "8203" otherwise. OnClickPop raises this
                // name.
                return this.SelectRoom.dirtyFlg == "1" ? "[脏房]" + this.SelectRoom.code : this.SelectRoom.code;
            }


        }


        /// <summary>
        /// Set only by KfGetMemberList from the first lookup result. Its MemberNo is submitted
        /// whenever it is set, whatever arrival type is chosen.
        /// </summary>
        private KfMemberModel _SelectMember;
        /// <summary>
        /// 选择宾客
        /// </summary>
        public KfMemberModel SelectMember
        {
            get { return _SelectMember; }
            set { _SelectMember = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 宾客姓名
        /// </summary>
        public string MemberInfo
        {
            // Joins name and number with a hyphen. For example, name "A" and number "1001" give
            // "A-1001"; with no member the result is null.
            get { return this.SelectMember == null ? null : this.SelectMember.MemberName + "-" + this.SelectMember.MemberNo; }

        }


        /// <summary>
        /// Set by InitRoomPlanList's callback, either to the first plan or to the fallback plan.
        /// </summary>
        private KfPlanViewModel _SelectPlan = null;
        /// <summary>
        /// 选择方案
        /// </summary>
        public KfPlanViewModel SelectPlan
        {
            get { return _SelectPlan; }
            set { _SelectPlan = value; RaisePropertyChanged(); }
        }

        private ObservableCollection<KfPlanViewModel> _SourceRoomPlan;
        /// <summary>
        /// 房间方案源
        /// </summary>
        public ObservableCollection<KfPlanViewModel> SourceRoomPlan
        {
            get { return _SourceRoomPlan; }
            set { _SourceRoomPlan = value; RaisePropertyChanged(); }
        }

        private ObservableCollection<KfCreditModel> _SourceCredit;
        /// <summary>
        /// 信用凭证源
        /// </summary>
        public ObservableCollection<KfCreditModel> SourceCredit
        {
            get { return _SourceCredit; }
            set { _SourceCredit = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Once a voucher list has been loaded, its CreditNo is sent on submit even when the
        /// arrival type is no longer "CREDIT".
        /// </summary>
        private KfCreditModel _SelectCredit;
        /// <summary>
        /// 选择信用凭证
        /// </summary>
        public KfCreditModel SelectCredit
        {
            get { return _SelectCredit; }
            set { _SelectCredit = value; RaisePropertyChanged(); }
        }

        private ObservableCollection<KfAgencyModel> _SourceAgency;
        /// <summary>
        /// 协议单位
        /// </summary>
        public ObservableCollection<KfAgencyModel> SourceAgency
        {
            get { return _SourceAgency; }
            set { _SourceAgency = value; RaisePropertyChanged(); }
        }

        private KfAgencyModel _SelectAgency;
        /// <summary>
        /// 选择协议单位
        /// </summary>
        public KfAgencyModel SelectAgency
        {
            get { return _SelectAgency; }
            set { _SelectAgency = value; RaisePropertyChanged(); }
        }

        private ObservableCollection<SysCodeModel> _SourceGuarantee;
        /// <summary>
        /// 担保类型
        /// </summary>
        public ObservableCollection<SysCodeModel> SourceGuarantee
        {
            get { return _SourceGuarantee; }
            set { _SourceGuarantee = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Null until GetListGuarantee has run. OnSubmit requires it for "AGENCY", and
        /// SubmitAssignChange sends "00" as WarrType when it is null.
        /// </summary>
        private SysCodeModel _SelectGuarantee;

        /// <summary>
        /// 选择担保类型
        /// </summary>
        public SysCodeModel SelectGuarantee
        {
            get { return _SelectGuarantee; }
            set { _SelectGuarantee = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// If this is still null when OnSubmit runs for "AGENCY", it is filled with placeholder
        /// text before sending.
        /// </summary>
        private string _AgencyOrderNo;
        /// <summary>
        /// 协议单位订单号
        /// </summary>
        public string AgencyOrderNo
        {
            get { return _AgencyOrderNo; }
            set { _AgencyOrderNo = value; RaisePropertyChanged(); }
        }

        private ObservableCollection<KfChgReasonModel> _SourceChgReason;
        /// <summary>
        /// 换房原因源
        /// </summary>
        public ObservableCollection<KfChgReasonModel> SourceChgReason
        {
            get { return _SourceChgReason; }
            set { _SourceChgReason = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Required by both submit handlers. Its ChgReasonNo is sent as ReasonNo.
        /// </summary>
        private KfChgReasonModel _SelectReason;
        /// <summary>
        /// 选择换房原因
        /// </summary>
        public KfChgReasonModel SelectReason
        {
            get { return _SelectReason; }
            set { _SelectReason = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Accumulates text. OnClickSelect replaces it, while OnSubmit and OnSubmitChgPrice append
        /// a new line when it already has content. The final text is sent as Comment.
        /// </summary>
        private string _Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Starts true and is set to false only after a member lookup succeeds.
        /// </summary>
        private bool _IsPopupOpen = true;
        /// <summary>
        /// 协议单位弹出窗体
        /// </summary>
        public bool IsPopupOpen
        {
            get { return _IsPopupOpen; }
            set { _IsPopupOpen = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// 等于天时隐藏时间日历
        /// </summary>
        public string IsShowDay
        {
            // The inverse of IsAllDayType: true gives NoticeConst.No and false gives Yes.
            // IsShowHour returns exactly the same value.
            get { return this.IsAllDayType ? NoticeConst.No : NoticeConst.Yes; }

        }

        /// <summary>
        /// 等于小时显示时间
        /// </summary>
        public string IsShowHour
        {
            get { return this.IsAllDayType ? NoticeConst.No : NoticeConst.Yes; }

        }

        #endregion



        #region  变量
        /// <summary>
        /// The window this view model drives. Its tb_member box receives focus and its DetailId
        /// goes into the submission. SubmitAssignChange closes it and clears this reference.
        /// </summary>
        private KfChgRoomView _view;

        public KfChgRoomView view
        {
            get { return _view; }
            set { _view = value; RaisePropertyChanged(); }
        }

        #endregion




        #region  功能说明:服务接口
        /// <summary>
        /// Source of every lookup and of the change submission; a single instance is created in the
        /// constructor.
        /// </summary>
        private IBBA01Service _bba01Service;

        public IBBA01Service bba01Service
        {
            get { return _bba01Service; }
            set { _bba01Service = value; RaisePropertyChanged(); }
        }
        #endregion

        #region  事件
        /// <summary>
        /// Wired to OnClickSelect in the constructor, which focuses the member box and rewrites
        /// Remark.
        /// </summary>
        private DelegateCommand _OnClickSelectCommand;


        /// <summary>
        /// DataContext赋值后加载执行
        /// </summary>
        public DelegateCommand OnClickSelectCommand
        {
            get { return _OnClickSelectCommand; }
            set { _OnClickSelectCommand = value; RaisePropertyChanged(); }
        }
        private DelegateCommand _OnChgOpenTypeCommand;


        /// <summary>
        /// 改变开门方式  信用凭证等弹出界面
        /// </summary>
        public DelegateCommand OnChgOpenTypeCommand
        {
            get { return _OnChgOpenTypeCommand; }
            set { _OnChgOpenTypeCommand = value; RaisePropertyChanged(); }
        }

        private DelegateCommand _OnListenMemberEnterCommand;


        /// <summary>
        /// 监听宾客输入
        /// </summary>
        public DelegateCommand OnListenMemberEnterCommand
        {
            get { return _OnListenMemberEnterCommand; }
            set { _OnListenMemberEnterCommand = value; RaisePropertyChanged(); }
        }

        private DelegateCommand _OnSubmitCommand;


        /// <summary>
        /// 提交换房
        /// </summary>
        public DelegateCommand OnSubmitCommand
        {
            get { return _OnSubmitCommand; }
            set { _OnSubmitCommand = value; RaisePropertyChanged(); }
        }

        private DelegateCommand _OnSubmitChgPriceCommand;


        /// <summary>
        /// 提交换价格
        /// </summary>
        public DelegateCommand OnSubmitChgPriceCommand
        {
            get { return _OnSubmitChgPriceCommand; }
            set { _OnSubmitChgPriceCommand = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Wired to OnClickPop, which expects a string tag as the command parameter.
        /// </summary>
        private DelegateCommand _OnClickPopCommand;


        /// <summary>
        /// 关闭方案行窗体
        /// </summary>
        public DelegateCommand OnClickPopCommand
        {
            get { return _OnClickPopCommand; }
            set { _OnClickPopCommand = value; RaisePropertyChanged(); }
        }


        #endregion




        #region  构造函数

        /// <summary>
        /// Each command only sets ExecuteAction. InitRoomPlanList runs last and calls the service
        /// on the constructing thread, so construction waits for the plan lookup.
        /// </summary>
        public KfChgRoomViewModel(KfChgRoomView view, KfDRoomModel model)
        {
            this.view = view;
            this.model = model;
            this.bba01Service = new BBA01Service();


            #region 事件定义
            // Commands are created before the plan lookup, so they exist even if that lookup
            // throws out of the constructor.
            this.OnClickSelectCommand = new BN_Base.Commands.DelegateCommand
            {
                ExecuteAction = new Action<object>(this.OnClickSelect)
            };
            this.OnListenMemberEnterCommand = new BN_Base.Commands.DelegateCommand
            {
                ExecuteAction = new Action<object>(this.OnListenMemberEnter)
            };

            this.OnChgOpenTypeCommand = new BN_Base.Commands.DelegateCommand
            {
                ExecuteAction = new Action<object>(this.OnChgOpenType)
            };

            this.OnSubmitCommand = new BN_Base.Commands.DelegateCommand
            {
                ExecuteAction = new Action<object>(this.OnSubmit)
            };

            this.OnSubmitChgPriceCommand = new BN_Base.Commands.DelegateCommand
            {
                ExecuteAction = new Action<object>(this.OnSubmitChgPrice)
            };

            this.OnClickPopCommand = new BN_Base.Commands.DelegateCommand
            {
                ExecuteAction = new Action<object>(this.OnClickPop)
            };


            this.InitRoomPlanList();

            #endregion

        }

        #endregion

        #region 方法

        /// <summary>
        /// 页面选择事件
        /// </summary>
        /// <param name="obj">方案行</param>
        public void OnClickSelect(object obj)
        {
            // Reads SelectRoom.code, so a room must already be selected. For example, moving room
            // "8101" to "8203" sets Remark to "房间调整--从8101", a line break, then "调整为-8203",
            // replacing any earlier remark.
            this.view.tb_member.Focus();
            this.Remark = "房间调整--从" + this.model.RoomNo + Environment.NewLine + "调整为-" + this.SelectRoom.code;
        }

        public async void OnListenMemberEnter(object obj)
        {
            // The lookup runs on a worker task so typing does not block the window.
            // KfGetMemberList passes its results back through Dispatcher.
            await Task.Factory.StartNew(() =>
              {
                  this.KfGetMemberList(this.InputMemberNo);
              });
        }

        /// <summary>
        /// 客户查询方法
        /// </summary>
        public void KfGetMemberList(string key)
        {
            // Runs on the worker task; only the property updates inside the callback go through
            // Dispatcher.
            List<KfMemberModel> model = this.bba01Service.KfGetMemberList_BBA01(key);

            this.Dispatcher(() =>
            {
                // With no match nothing changes: the key, the selection and the open popup stay as
                // they were. With several matches only the first is taken, and InputMemberNo is
                // replaced by its MemberNo.
                if (model.Count > 0)
                {
                    var info = model.First();
                    this.InputMemberNo = info.MemberNo;
                    this.SelectMember = info;
                    // MemberType and MemberName are computed from SelectMember, so they are raised
                    // by hand after the selection changes.
                    this.RaisePropertyChanged("MemberType");

                    this.RaisePropertyChanged("MemberName");

                    this.IsVisSelectMember = NoticeConst.No;

                    this.IsPopupOpen = false;
                    return;
                }
            });

        }

        /// <summary>
        /// 房间方案行加载
        /// </summary>
        public void InitRoomPlanList()
        {
            // Plans are looked up by the current stay's RoomTypeNo.
            List<KfPlanViewModel> model = this.bba01Service.GetRoomPlan_BBA01(this.model.RoomTypeNo);
            this.Dispatcher(() =>
            {
                List<KfPlanViewModel> realoadQuot = new List<KfPlanViewModel>();
                // When the service returns no plans, a single plan with PlanNo "0000" is offered.
                // That way SelectPlan is set and the plan check in the submit handlers passes.
                if (model.Count > 0)
                {

                    model.ForEach(x => realoadQuot.Add(x));
                    this.SourceRoomPlan = new ObservableCollection<KfPlanViewModel>(realoadQuot);
                    this.SelectPlan = model.First();
                }
                else
                {
                    realoadQuot.Add(new KfPlanViewModel() { PlanNo = "0000", PlanName = "散客协议" });
                    this.SourceRoomPlan = new ObservableCollection<KfPlanViewModel>(realoadQuot);
                    this.SelectPlan = realoadQuot.First();
                }
            }, Dis.Background);
        }

        /// <summary>
        /// 换房类型切换
        /// </summary>
        public void OnChgOpenType(object obj)
        {
            // The first call, with SourceComeType still null, only loads the arrival types. Later
            // calls refresh the visibility flags and open the popup for the selected type.
            if (this.SourceComeType != null)
            {
                this.RaisePropertyChanged("IsVisMember");
                this.RaisePropertyChanged("IsVisCredit");
                this.RaisePropertyChanged("IsVisAgency");
                // Only the matching popup is set to Yes; the others are left as they are until
                // OnClickPop hides all three. "CREDIT" and "AGENCY" reload their lists on every
                // call, which resets the selection to the first item.
                switch (this.SelectComeType.OrderTypeNo)
                {
                    case "MEMBER":
                        this.IsVisSelectMember = NoticeConst.Yes;
                        this.OpenTypeName = "客户";
                        this.view.tb_member.Focus(); break;
                    case "CREDIT":
                        this.IsVisSelectCredit = NoticeConst.Yes;
                        this.KfGetCreditList();
                        this.OpenTypeName = "信用凭证";
                        break;
                    case "AGENCY":
                        this.IsVisSelectAgency = NoticeConst.Yes;
                        this.GetAgencyList();
                        this.OpenTypeName = "单位";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The service is called on the calling thread, and the list is built and assigned
                // inside the Dispatcher callback.
                List<KfComeTypeModel> model = this.bba01Service.GetListComeType_BBA01();
                this.Dispatcher(() =>
                {
                    List<KfComeTypeModel> realoadQuot = new List<KfComeTypeModel>();
                    if (model.Count > 0)
                    {
                        // SourceComeType is read again inside the callback. If it has been filled
                        // by then, the list is rebuilt and the current selection is kept by
                        // OrderTypeNo. First throws InvalidOperationException if that number is
                        // missing from the new list.
                        if (this.SourceComeType != null)
                        {
                            if (this.SelectComeType.OrderTypeNo != String.Empty)
                            {
                                string orderNo = this.SelectComeType.OrderTypeNo;

                                model.ForEach(x => realoadQuot.Add(x));
                                this.SourceComeType = new ObservableCollection<KfComeTypeModel>(realoadQuot);
                                this.SelectComeType = realoadQuot.Where(i => i.OrderTypeNo == orderNo).First();
                            }
                        }
                        else
                        {
                            model.ForEach(x => realoadQuot.Add(x));
                            this.SourceComeType = new ObservableCollection<KfComeTypeModel>(realoadQuot);
                            this.SelectComeType = model.First();
                        }
                    }
                    else
                    {
                        // Fallback used when the service returns no types: three fixed entries,
                        // "MEMBER", "CREDIT" and "AGENCY", with "MEMBER" selected. These match the
                        // cases handled in the switch above.
                        realoadQuot.Add(new KfComeTypeModel() { OrderTypeNo = "MEMBER", OrderTypeExp = "您签" });
                        realoadQuot.Add(new KfComeTypeModel() { OrderTypeNo = "CREDIT", OrderTypeExp = "信用凭证" });
                        realoadQuot.Add(new KfComeTypeModel() { OrderTypeNo = "AGENCY", OrderTypeExp = "协议单位推荐" });

                        this.SourceComeType = new ObservableCollection<KfComeTypeModel>(realoadQuot);
                        this.SelectComeType = realoadQuot.First();
                    }
                }, Dis.Background);
            }
        }

        /// <summary>
        /// 查询信用凭证
        /// </summary>
        public void KfGetCreditList()
        {

            // Called from OnChgOpenType for "CREDIT". An empty result is replaced by one fallback
            // voucher with CreditNo "000", so SelectCredit always ends up set.
            List<KfCreditModel> model = this.bba01Service.KfGetCreditList_BBA01();
            this.Dispatcher(() =>
            {

                List<KfCreditModel> realoadQuot = new List<KfCreditModel>();
                if (model.Count > 0)
                {

                    model.ForEach(x => realoadQuot.Add(x));
                    this.SourceCredit = new ObservableCollection<KfCreditModel>(realoadQuot);
                    this.SelectCredit = model.First();
                }
                else
                {
                    realoadQuot.Add(new KfCreditModel() { CreditNo = "000", CreditName = "**地产" });

                    this.SourceCredit = new ObservableCollection<KfCreditModel>(realoadQuot);
                    this.SelectCredit = realoadQuot.First();
                }
            }, Dis.Background);
        }

        /// <summary>
        /// Loads agencies for the "AGENCY" popup using the same fallback pattern. An empty result
        /// becomes one entry with InteNo "000", which then reaches InteNo on submit.
        /// </summary>
        public void GetAgencyList()
        {

            List<KfAgencyModel> model = this.bba01Service.GetAgencyList_BBA01();
            this.Dispatcher(() =>
            {

                List<KfAgencyModel> realoadQuot = new List<KfAgencyModel>();
                if (model.Count > 0)
                {

                    model.ForEach(x => realoadQuot.Add(x));
                    this.SourceAgency = new ObservableCollection<KfAgencyModel>(realoadQuot);
                    this.SelectAgency = model.First();
                }
                else
                {
                    realoadQuot.Add(new KfAgencyModel() { InteNo = "000", InteName = "****协议单位" });

                    this.SourceAgency = new ObservableCollection<KfAgencyModel>(realoadQuot);
                    this.SelectAgency = realoadQuot.First();
                }
            }, Dis.Background);

        }

        /// <summary>
        /// 获取换房原因
        /// </summary>
        public void GetChgReasonList()
        {
            // Fills SourceChgReason and selects the first entry; an empty result becomes one
            // reason with ChgReasonNo "000". SelectReason stays null until this has run, and both
            // submit handlers refuse to go on without it.
            List<KfChgReasonModel> model = this.bba01Service.GetChgReasonList_BBA01();
            this.Dispatcher(() =>
            {

                List<KfChgReasonModel> realoadQuot = new List<KfChgReasonModel>();
                if (model.Count > 0)
                {

                    model.ForEach(x => realoadQuot.Add(x));
                    this.SourceChgReason = new ObservableCollection<KfChgReasonModel>(realoadQuot);
                    this.SelectReason = model.First();
                }
                else
                {
                    realoadQuot.Add(new KfChgReasonModel() { ChgReasonNo = "000", ChgReasonExp = "宾客需求" });

                    this.SourceChgReason = new ObservableCollection<KfChgReasonModel>(realoadQuot);
                    this.SelectReason = realoadQuot.First();
                }
            }, Dis.Background);
        }

        /// <summary>
        /// Loads guarantee codes the same way, with a fallback entry whose code is "000". Until
        /// this runs SelectGuarantee is null, so OnSubmit stops with a message for "AGENCY".
        /// </summary>
        public void GetListGuarantee()
        {
            List<SysCodeModel> model = this.bba01Service.GetListGuarantee_BBA01();
            this.Dispatcher(() =>
            {

                List<SysCodeModel> realoadQuot = new List<SysCodeModel>();
                if (model.Count > 0)
                {

                    model.ForEach(x => realoadQuot.Add(x));
                    this.SourceGuarantee = new ObservableCollection<SysCodeModel>(realoadQuot);
                    this.SelectGuarantee = model.First();
                }
                else
                {
                    realoadQuot.Add(new SysCodeModel() { code = "000", vals = "非担保" });

                    this.SourceGuarantee = new ObservableCollection<SysCodeModel>(realoadQuot);
                    this.SelectGuarantee = realoadQuot.First();
                }
            }, Dis.Background);
        }

        /// <summary>
        /// 提交换房
        /// </summary>
        public async void OnSubmit(object obj)
        {
            try
            {
                // The checks and the dialog run inside a worker task, and messages are shown
                // through Dispatcher. Any exception thrown in the task is rethrown by await and
                // caught below.
                await Task.Factory.StartNew(() =>
                {

                    // The checks run in this order, each stopping at the first failure with its
                    // own message: dates, room, plan, arrival type, reason, then the selection
                    // specific to the type.
                    if (this.TimeJudgement() == false)
                    {
                        this.Dispatcher(() =>
                        {
                            WindowMessage.MessageMixedShow("用时开始时间小于结束时间");
                        });
                        return;
                    }
                    if (this.SelectRoom == null)
                    {
                        this.Dispatcher(() =>
                        {
                            WindowMessage.MessageMixedShow("请选择房间号");
                        });
                        return;
                    }
                    if (this.SelectPlan == null)
                    {
                        this.Dispatcher(() =>
                        {
                            WindowMessage.MessageMixedShow("请选择房间方案");
                        });
                        return;
                    }

                    if (this.SelectComeType == null)
                    {
                        this.Dispatcher(() =>
                        {
                            WindowMessage.MessageMixedShow("请选择来店方式");
                        });
                        return;
                    }
                    if (this.SelectReason == null)
                    {
                        this.Dispatcher(() =>
                        {
                            WindowMessage.MessageMixedShow("请选择换房原因");

                        });
                        return;
                    }

                    // For each type the derived names of the checked selection are raised, so the
                    // bound summary fields show it before the record is sent.
                    if (this.SelectComeType != null)
                    {
                        switch (this.SelectComeType.OrderTypeNo)
                        {
                            case "MEMBER":
                                if (this.SelectMember == null)
                                {
                                    this.Dispatcher(() =>
                                    {
                                        WindowMessage.MessageMixedShow("请选择宾客");

                                    });
                                    return;
                                }
                                else
                                {
                                    this.RaisePropertyChanged("MemberInfo");

                                    this.RaisePropertyChanged("InteName");
                                    this.RaisePropertyChanged("InteNo");
                                }
                                break;
                            case "CREDIT":
                                if (this.SelectCredit == null)
                                {
                                    this.Dispatcher(() =>
                                    {
                                        WindowMessage.MessageMixedShow("请选择签单凭证");

                                    });
                                    return;
                                }
                                else
                                {
                                    this.RaisePropertyChanged("CreditName");

                                    this.RaisePropertyChanged("InteName");
                                    this.RaisePropertyChanged("InteNo");
                                }
                                break;
                            // For "AGENCY" a guarantee type is required before the agency.
                            // OnSubmitChgPrice checks only the agency.
                            case "AGENCY":
                                // 担保类型
                                if (this.SelectGuarantee == null)
                                {
                                    this.Dispatcher(() =>
                                    {
                                        WindowMessage.MessageMixedShow("请选择担保类型");

                                    });
                                    return;
                                }

                                if (this.SelectAgency == null)
                                {
                                    this.Dispatcher(() =>
                                    {
                                        WindowMessage.MessageMixedShow("请选择协议单位");

                                    });
                                    return;
                                }
                                else
                                {
                                    this.RaisePropertyChanged("InteName");
                                    this.RaisePropertyChanged("InteNo");

                                    this.RaisePropertyChanged("WarrTypeName");
                                    // A null order number is replaced by placeholder text, and
                                    // that text is then sent as AgencyOrderNo.
                                    if (this.AgencyOrderNo == null)
                                    {
                                        this.AgencyOrderNo = "请查看推荐单";
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // A null remark gets the change text. An existing remark gets a line break
                    // with the text appended. For example, after OnClickSelect for 8101 to 8203,
                    // submitting adds a second "换房--从-8101" / "调整为-8203" block.
                    if (this.Remark == null)
                    {

                        this.Remark = "换房--从-" + this.model.RoomNo + Environment.NewLine + "调整为-" + this.SelectRoom.code;
                    }
                    else
                    {
                        this.Remark += Environment.NewLine + "换房--从-" + this.model.RoomNo + Environment.NewLine + "调整为-" + this.SelectRoom.code;
                    }

                    // The answer sets IsCleanChecked: yes gives true and no gives false. The value
                    // is sent as IsClean for the vacated room.
                    var MessageBox = new DialogYesOrNoView("若客房已清洁,请点击[是]" + Environment.NewLine + "若故障待修房,请点击[否]");
                    MessageBox.ShowDialog();
                    if (MessageBox.IsNoticeFlag)
                    {
                        this.IsCleanChecked = true;
                    }
                    else
                    {
                        this.IsCleanChecked = false;
                    }

                    // Reached only after every check has passed. It starts its own task and is not
                    // awaited, so OnSubmit returns before the save finishes.
                    this.SubmitAssignChange();
                });
            }
            catch (Exception ex)
            {
                this.Dispatcher(() =>
                {
                    WindowMessage.MessageMixedShow(ex.Message);
                }, Dis.Background);
                return;
            }
        }

        /// <summary>
        ///  拆分提交保存
        /// </summary>
        private async void SubmitAssignChange()
        {
            await Task.Factory.StartNew(() =>
            {
                // A one-element list is built, and only its first item is passed to the service.
                List<KfChgRoomSubmitModel> list = new List<KfChgRoomSubmitModel>();
                // Fixed values: BedQty is 1, and CostPrice comes from the stay's BeforeCostPrice.
                // WarrType is "00" when no guarantee was chosen. MemberNo and CreditNo are filled
                // whenever those selections exist, independent of ComeTypeNo.
                list.Add(new KfChgRoomSubmitModel()
                {
                    DetailId = view.DetailId,
                    RoomTypeNo = this.model.RoomTypeNo,
                    RoomNo = this.SelectRoom.code,
                    ArriDate = this.model.ArriDate,
                    EndDate = this.model.LeaveDate,
                    BedQty = 1,
                    LowestPrice = this.model.LowestPrice,
                    CurronPrice = this.model.CurronPrice,
                    CostPrice = this.model.BeforeCostPrice,
                    OperId = LoginInfoDef.EmployeeCode,
                    ComeTypeNo = this.SelectComeType.OrderTypeNo,
                    PlanNo = this.SelectPlan.PlanNo,
                    MemberNo = this.SelectMember == null ? null : this.SelectMember.MemberNo,
                    CreditNo = this.SelectCredit == null ? null : this.SelectCredit.CreditNo,
                    InteNo = this.InteNo,
                    WarrType = this.SelectGuarantee == null ? "00" : this.SelectGuarantee.code,
                    AgencyOrderNo = this.AgencyOrderNo,
                    IsClean = this.IsCleanChecked,
                    ReasonNo = this.SelectReason.ChgReasonNo,
                    Comment = this.Remark,

                });

                try
                {
                    // The returned row count is not inspected, so success means the call returned
                    // without throwing.
                    int row = this.bba01Service.SingleAssignChange_BBA01(list.FirstOrDefault());
                    this.Dispatcher(() =>
                    {
                        //先通知换房成功, 关闭窗口时打开者据此制作房卡
                        XCall.Global.GlobalNoticeAppendMessage("BBA01_KfChangeRoomNotice", "换房成功!");
                        view.Close();
                        view = null;
                    });
                }
                catch (Exception ex)
                {
                    // On failure the message is shown and the view is still closed, so retrying
                    // means opening the dialog again.
                    this.Dispatcher(() =>
                    {
                        WindowMessage.MessageCenterShow(ex.Message);
                    });
                    this.Dispatcher(() =>
                    {
                        view.Close();
                        view = null;
                    });
                }
            });
        }


        /// <summary>
        /// 换房价格
        /// </summary>
        public void OnSubmitChgPrice(object obj)
        {
            // Runs the same checks as OnSubmit except the date check and the guarantee check for
            // "AGENCY". It saves nothing itself.
            try
            {
                if (this.SelectRoom == null)
                {
                    this.Dispatcher(() =>
                    {
                        WindowMessage.MessageMixedShow("请选择房间号");
                    });
                    return;
                }
                if (this.SelectPlan == null)
                {
                    this.Dispatcher(() =>
                    {
                        WindowMessage.MessageMixedShow("请选择房间方案");
                    });
                    return;
                }

                if (this.SelectComeType == null)
                {
                    this.Dispatcher(() =>
                    {
                        WindowMessage.MessageMixedShow("请选择来店方式");
                    });
                    return;
                }
                if (this.SelectReason == null)
                {
                    this.Dispatcher(() =>
                    {
                        WindowMessage.MessageMixedShow("请选择换房原因");

                    });
                    return;
                }

                if (this.SelectComeType != null)
                {
                    switch (this.SelectComeType.OrderTypeNo)
                    {
                        case "MEMBER":
                            if (this.SelectMember == null)
                            {
                                this.Dispatcher(() =>
                                {
                                    WindowMessage.MessageMixedShow("请选择宾客");
                                });
                                return;
                            }
                            else
                            {
                                this.RaisePropertyChanged("MemberInfo");

                                this.RaisePropertyChanged("InteName");
                                this.RaisePropertyChanged("InteNo");
                            }
                            break;
                        case "CREDIT":
                            if (this.SelectCredit == null)
                            {
                                this.Dispatcher(() =>
                                {
                                    WindowMessage.MessageMixedShow("请选择签单凭证");
                                });
                                return;
                            }
                            else
                            {
                                this.RaisePropertyChanged("CreditName");

                                this.RaisePropertyChanged("InteName");
                                this.RaisePropertyChanged("InteNo");
                            }
                            break;
                        case "AGENCY":
                            if (this.SelectAgency == null)
                            {
                                this.Dispatcher(() =>
                                {
                                    WindowMessage.MessageMixedShow("请选择协议单位");
                                });
                                return;
                            }
                            else
                            {
                                this.RaisePropertyChanged("InteName");
                                this.RaisePropertyChanged("InteNo");

                                this.RaisePropertyChanged("WarrTypeName");
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Appends "换价格--临时价格" the same way OnSubmit appends its text, so each click adds
                // one more line.
                if (this.Remark == null)
                {
                    this.Remark = "换价格--临时价格";
                }
                else
                {
                    this.Remark += Environment.NewLine + "换价格--临时价格";
                }
                this.Dispatcher(() =>
                {
                    // The popup gets this view model as its DataContext, so it binds to the same
                    // selections and Remark. It is shown modally.
                    PrintPreviewPop pop = new PrintPreviewPop() { DataContext = this };
                    WindowAttribute.SetWindowFullMask(pop, 0);
                    pop.ShowDialog();
                });
            }
            catch (Exception ex)
            {
                // Unlike OnSubmit, this handler shows the error directly instead of going through
                // Dispatcher.
                WindowMessage.MessageMixedShow(ex.Message);
                return;
            }
        }


        /// <summary>
        /// 关闭方案行弹出窗体
        /// </summary>
        public void OnClickPop(object obj)
        {
            // A parameter that is not a string becomes null and falls through to the default case.
            var tag = obj as string;

            if (this.model != null)
            {
                // Tags "1", "2" and "3" all raise MemberType, and any other tag skips it. Whatever
                // the tag, as long as model is set, RoomName is refreshed and all three popups are
                // hidden.
                switch (tag)
                {
                    case "1":
                        {
                            //客户
                            this.RaisePropertyChanged("MemberType");
                        }
                        break;
                    case "2":
                        {
                            this.RaisePropertyChanged("MemberType");
                        }
                        break;
                    case "3":
                        {
                            this.RaisePropertyChanged("MemberType");
                        }
                        break;
                    default:
                        break;
                }
                this.RaisePropertyChanged("RoomName");
                this.IsVisSelectAgency = NoticeConst.No;
                this.IsVisSelectCredit = NoticeConst.No;
                this.IsVisSelectMember = NoticeConst.No;
            }
        }

        #region  扩展方法

        /// <summary>
        /// 时间判断
        /// </summary>
        public bool TimeJudgement()
        {
            // Both branches apply the same test, so the result does not depend on IsAllDayType:
            // false when ArriDate is on or after LeaveDate. For example, equal arrival and leave
            // times fail, while a leave time one hour later passes.
            switch (this.IsAllDayType)
            {
                case true:
                    if (this.model.ArriDate >= this.model.LeaveDate)
                    {
                        return false;
                    }
                    break;
                case false:

                    if (this.model.ArriDate >= this.model.LeaveDate)
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        #endregion


        #endregion

    }
}
