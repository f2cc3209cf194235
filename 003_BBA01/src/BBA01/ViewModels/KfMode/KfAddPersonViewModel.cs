/*
 * View model behind a dialog that registers a guest's identity and contact details for a room, or
 * edits an existing registration. The constructor resolves the service, fills the ID-type,
 * nationality, ethnicity and area lists, and copies fields from the passed room model when one is
 * given. Area lists cascade: setting a province reloads the cities and selects the first one,
 * which in turn reloads the districts, so one province load fills all three levels. The read-card
 * command copies a card reader's result into the fields and matches ethnicity by name. The submit
 * command validates, starts two service processes polled by a timer, sends the fields as JSON over
 * a socket, checks the replies and closes the dialog.
 */
using BBA01.IServices;
using BBA01.Models;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Base.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 用户医保入住登记/录制对话框模块
    /// </summary>
    public partial class KfAddPersonViewModel : BaseViewModel
    {
        #region 数据源          

        // 证件类型
        public ObservableCollection<SysCodeModel> SourceIdType { get; set; }
        /// <summary>
        /// Filled by getCountryDate from the service; its first entry becomes the default
        /// selection.
        /// </summary>
        public ObservableCollection<KfCountryModel> SourceCountry { get; set; }
        public ObservableCollection<KfNationModel> SourceNation { get; set; }
        // 省
        public ObservableCollection<KfAreaModel> SourceProvince { get; set; }
        // 市
        public ObservableCollection<KfAreaModel> SourceCity { get; set; }
        // 区
        public ObservableCollection<KfAreaModel> SourceDistrict { get; set; }
        // 性别
        public ObservableCollection<string> SourceSex { get; set; }
        #region 数据绑定
        /// <summary>
        /// 出示证件类型
        /// </summary>
        private SysCodeModel SelectIdType_;
        public SysCodeModel SelectIdType
        {
            get { return SelectIdType_; }
            set { SelectIdType_ = value; }
        }
        /// <summary>
        /// 国籍
        /// </summary>
        private KfCountryModel SelectCountry_;
        public KfCountryModel SelectCountry
        {
            get { return SelectCountry_; }
            set { SelectCountry_ = value; }
        }
        /// <summary>
        /// 民族
        /// </summary>
        private KfNationModel SelectNation_;
        public KfNationModel SelectNation
        {
            get { return SelectNation_; }
            set { SelectNation_ = value; }
        }
        /// <summary>
        /// 省
        /// </summary>
        private KfAreaModel SelectProvince_;
        public KfAreaModel SelectProvince
        {
            get { return SelectProvince_; }
            // A non-null province reloads the city list, which cascades to districts; assigning
            // null leaves the city and district lists unchanged.
            set { SelectProvince_ = value; if (value != null) this.getCityData(); }
        }
        /// <summary>
        /// 市
        /// </summary>
        private KfAreaModel SelectCity_;
        public KfAreaModel SelectCity
        {
            get { return SelectCity_; }
            // A non-null city reloads the district list and selects its first entry; null leaves
            // the district list unchanged.
            set { SelectCity_ = value; if (value != null) this.getDistrctData(); }
        }
        /// <summary>
        /// 区
        /// </summary>
        private KfAreaModel SelectDistrict_;
        public KfAreaModel SelectDistrict
        {
            get { return SelectDistrict_; }
            set { SelectDistrict_ = value; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        private String SelectSex_;
        public String SelectSex
        {
            get { return SelectSex_; }
            set { SelectSex_ = value; }
        }
        /// <summary>
        /// 住址
        /// </summary>
        private string Address_;
        public string Address
        {
            get { return Address_; }
            set { Address_ = value; }
        }
        /// <summary>
        /// 手机号
        /// </summary>
        private string phone;
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        /// <summary>
        /// 身份证号
        /// </summary>
        private string IdCardNo_;
        public string IdCardNo
        {
            get { return IdCardNo_; }
            set { IdCardNo_ = value; }
        }
        /// <summary>
        /// 出示证件姓名
        /// </summary>
        private string IdCardName_;
        public string IdCardName
        {
            get { return IdCardName_; }
            set { IdCardName_ = value; }
        }
        /// <summary>
        /// 出生日期
        /// </summary>
        private string BirthDay_;
        public string BirthDay
        {
            get { return BirthDay_; }
            set { BirthDay_ = value; }
        }
        /// <summary>
        /// 实名卡号
        /// </summary>
        private string cardNo;
        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; }
        }
        /// <summary>
        /// 是否开启实名卡模式
        /// </summary>
        private string IsVisCardMode_;
        /// <summary>
        /// Holds the literal strings "Visible" or "Hidden": "Visible" for a new registration or
        /// when the edited record's card number is exactly "".
        /// </summary>
        public string IsVisCardMode
        {
            get { return IsVisCardMode_; }
            set { IsVisCardMode_ = value; }
        }
        /// <summary>
        /// 是否开启证件类型模式
        /// </summary>
        private string IsVisIdTypeMode_;
        /// <summary>
        /// Submit trims this value and, when it equals "Visible", requires an ID number; null is
        /// treated as not visible.
        /// </summary>
        public string IsVisIdTypeMode
        {
            get { return IsVisIdTypeMode_; }
            set { IsVisIdTypeMode_ = value; }
        }
        /// <summary>
        /// 读卡识别号
        /// </summary>
        private string IdenId_;
        /// <summary>
        /// Assigned only by the read-card command, and submit refuses while it is empty, so a card
        /// must be read in this dialog before any submit, including when editing.
        /// </summary>
        public string IdenId
        {
            get { return IdenId_; }
            set { IdenId_ = value; }
        }
        /// <summary>
        /// 入口号
        /// </summary>
        private string EntryId_;
        public string EntryId
        {
            get { return EntryId_; }
            set { EntryId_ = value; }
        }
        /// <summary>
        /// 弹窗标题
        /// </summary>
        private string Title_;
        public string Title
        {
            get { return Title_; }
            set { Title_ = value; }
        }
        /// <summary>
        /// 传递的参数
        /// </summary>
        private KfDRoomModel roomModel_;
        /// <summary>
        /// Null means a new registration; submit then sends null for the room uid and room number.
        /// </summary>
        public KfDRoomModel roomModel
        {
            get { return roomModel_; }
            set { roomModel_ = value; }
        }

        /// <summary>
        /// 服务
        /// </summary>
        private IBBA01Service bba01Service_;
        public IBBA01Service bba01Service
        {
            get
            {
                return bba01Service_;
            }
            set
            {
                bba01Service_ = value;
            }
        }

        private KfAddPersonView view_;
        public KfAddPersonView view
        {
            get { return view_; }
            set
            {
                view_ = value;
            }
        }
        #endregion
        #endregion        
        #region 命令   
        /// <summary>
        /// 提交
        /// </summary>
        public DelegateCommand OnSubmitCommand { get; set; }
        /// <summary>
        /// 实名卡获取信息
        /// </summary>
        public DelegateCommand OnReadIdCardCommand { get; set; }
        #endregion
        #region 初始方法
        /// <summary>
        /// 入住之外的修改操作
        /// </summary>
        /// <param name="custInfo"></param> - 被修改的客户信息对象
        public KfAddPersonViewModel(KfAddPersonView view, KfDRoomModel custInfo, string entryId)
        {
            // The service must be resolved before the list loaders below run, because each of them
            // calls it.
            this.bba01Service = BN_Framework.Instance.ResolveType<IBBA01Service>();
            this.view = view;
            this.roomModel = custInfo;
            this.EntryId = entryId;
            this.SourceIdType = new ObservableCollection<SysCodeModel>();//证件类型
            this.SourceCountry = new ObservableCollection<KfCountryModel>();
            this.SourceNation = new ObservableCollection<KfNationModel>();
            this.SourceProvince = new ObservableCollection<KfAreaModel>();
            this.SourceCity = new ObservableCollection<KfAreaModel>();
            this.SourceDistrict = new ObservableCollection<KfAreaModel>();
            this.SourceSex = new ObservableCollection<String>()
            {
                "0-男","1-女"
            };//性别           
            this.SourceIdType.Clear();
            this.SourceCountry.Clear();
            this.SourceNation.Clear();
            this.SourceProvince.Clear();
            this.SourceCity.Clear();
            this.SourceDistrict.Clear();
            // Loaders run after the collections exist; loading provinces with "1" also fills
            // cities and districts through the SelectProvince and SelectCity setters.
            this.getIdTypeData();     //获取证件类型
            this.getCountryDate();    //国籍加载
            this.getNationDate();     //民族加载
            this.getPronvinceList("1");//获取省
            if (null != custInfo)
            {
                this.Address = custInfo.Address;
                this.Phone = custInfo.Phone;
                this.IdCardNo = custInfo.IdCardNo;
                this.IdCardName = custInfo.IdCardName;
                if (!IsEmpty(custInfo.IdCardNo))
                {
                    // For an 18-character ID this takes the second-to-last character, otherwise
                    // the last one; e.g. an 18-character number ending "3X" yields "3", which is
                    // odd and gives "0-男". If that character is not a digit, IdCode decides: first
                    // character "1" gives 0 (even, "1-女"), anything else or empty gives 1 ("0-男").
                    var type = custInfo.IdCardNo.Substring(custInfo.IdCardNo.Length - (custInfo.IdCardNo.Length == 18 ? 2 : 1), 1);
                    int dGender;
                    if (!int.TryParse(type, out dGender))
                    {
                        dGender = (IsEmpty(custInfo.IdCode) || custInfo.IdCode.Substring(0, 1) != "1") ? 1 : 0;
                    }
                    //计算性别
                    if (dGender % 2 == 1)
                    {
                        this.SelectSex = "0-男";
                    }
                    else
                    {
                        this.SelectSex = "1-女";
                    }
                }
                else
                {
                    // Without an ID number, gender comes only from IdCode: empty gives "0-男",
                    // first character "1" gives "1-女", anything else "0-男".
                    this.SelectSex = (IsEmpty(custInfo.IdCode)) ? "0-男" : ((custInfo.IdCode.Substring(0, 1) == "1") ? "1-女" : "0-男");
                }                
                this.BirthDay = custInfo.Birthdate;
                this.CardNo = custInfo.CardNo;
                // Only an exact "" counts as no card; a null card number yields "Hidden".
                this.IsVisCardMode = custInfo.CardNo == "" ? "Visible" : "Hidden";
                this.onCardChange(custInfo.CardNo);
                this.Title = "修改登记";
            }
            else
            {
                this.IsVisCardMode = "Visible";
                this.Title = "登记/录入";               
                this.SelectSex = "0-男";
            }
            // Commands are created after all fields are filled.
            this.OnReadIdCardCommand = new DelegateCommand(OnReadIdCardCommandParam);
            this.OnSubmitCommand = new DelegateCommand(OnSubmitCommandParam);
        }
        #endregion
        #region 工具方法
        /// <summary>
        /// Refreshes the shared ApplicationVars ID-type dictionary for the current organ number,
        /// but the list shown here is the fixed set of six entries below, not that dictionary.
        /// </summary>
        private void getIdTypeData()
        {
            // For hospital type "2" the shared StrIdType is blanked before the dictionary is
            // reloaded.
            if (ApplicationVars.getHospType().Equals("2"))
            {
                ApplicationVars.StrIdType = "";
            }
            ApplicationVars.DicIdType = SysCodeDo.GetCodeDictionary("BCA01", "IDTP", new KeyValuePair<string, object>("organno", ApplicationVars.getCurOrganNo()));
            //证件类型
            List<SysCodeModel> IDTYPEL = new List<SysCodeModel>();         
            IDTYPEL.Add(new SysCodeModel() { CODENAME = "身份证", CODEID = "0" });
            IDTYPEL.Add(new SysCodeModel() { CODENAME = "护照", CODEID = "2" });
            IDTYPEL.Add(new SysCodeModel() { CODENAME = "社会保障卡", CODEID = "S" });
            IDTYPEL.Add(new SysCodeModel() { CODENAME = "港澳通行证", CODEID = "3" });
            IDTYPEL.Add(new SysCodeModel() { CODENAME = "台湾来往大陆通行证", CODEID = "9" });
            IDTYPEL.Add(new SysCodeModel() { CODENAME = "边民证", CODEID = "6" });
            foreach(SysCodeModel m in IDTYPEL)
            {
                this.SourceIdType.Add(m);
            }
            // The first entry, 身份证 with CODEID "0", is the default; the read-card command resets
            // the selection to it as well.
            this.SelectIdType = this.SourceIdType[0];
        }
        private void getCountryDate()
        {
            //国籍
            KfCountryModel countCountryModel = new KfCountryModel();
            countCountryModel.organno = ApplicationVars.getCurOrganNo();
            List<KfCountryModel> dtoCountry = this.bba01Service.GetCountr(countCountryModel);
            this.SourceCountry.Clear();
            foreach (KfCountryModel model in dtoCountry.ToArray())
            {
                this.SourceCountry.Add(model);
            }
            if (this.SourceCountry.Count > 0)
            {
                // With an empty result the previous selection is kept.
                this.SelectCountry = this.SourceCountry[0];
            }
        }
        private void getNationDate()
        {
            //民族
            KfNationModel countNationModel = new KfNationModel();
            countNationModel.organno = ApplicationVars.getCurOrganNo();
            List<KfNationModel> dtoNation = this.bba01Service.NationSelect(countNationModel);
            this.SourceNation.Clear();
            foreach (KfNationModel model in dtoNation.ToArray())
            {
                this.SourceNation.Add(model);
            }
            if (this.SourceNation.Count > 0)
            {
                this.SelectNation = this.SourceNation[0];
            }
        }
        //获取省
        private void getPronvinceList(string provinceName)
        {            
            KfAreaModel requestProvince = new KfAreaModel();
            requestProvince.hospno = ApplicationVars.getHospNo();
            // The parameter is sent as the area code, not as a name; the constructor passes "1".
            requestProvince.areacode = provinceName;
            List<KfAreaModel> dtoResult = this.bba01Service.getPronvinceList(requestProvince);
            this.SourceProvince.Clear();
            foreach (KfAreaModel model in dtoResult.ToArray())
            {
                this.SourceProvince.Add(model);
            }
            // FirstOrDefault gives null on an empty list, and a null selection skips the city
            // reload, leaving the old cities and districts in place.
            this.SelectProvince = this.SourceProvince.FirstOrDefault();
        }
        //省切换市数据加载
        private void getCityData()
        {
            KfAreaModel requestCity = new KfAreaModel();
            requestCity.hospno = ApplicationVars.getHospNo();
            // SelectProvince is non-null here because the setter only calls this method for a
            // non-null value.
            requestCity.areacode = this.SelectProvince.areacode;
            List<KfAreaModel> dtoResultCity = this.bba01Service.getCityList(requestCity);
            this.SourceCity.Clear();
            foreach (KfAreaModel model in dtoResultCity.ToArray())
            {
                this.SourceCity.Add(model);
            }
            this.SelectCity = this.SourceCity.FirstOrDefault();
        }
        //市切换区数据加载
        private void getDistrctData()
        {
            KfAreaModel requestDistrct = new KfAreaModel();
            requestDistrct.hospno = ApplicationVars.getHospNo();
            // Safe to dereference for the same reason: the SelectCity setter calls this only for a
            // non-null city.
            requestDistrct.areacode = this.SelectCity.areacode;
            List<KfAreaModel> dtoResultDistrct = this.bba01Service.getDistrctList(requestDistrct);
            this.SourceDistrict.Clear();
            foreach (KfAreaModel model in dtoResultDistrct.ToArray())
            {
                this.SourceDistrict.Add(model);
            }
            this.SelectDistrict= this.SourceDistrict.FirstOrDefault();
        }
        /// <summary>
        /// 弹出警示信息窗口
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Dispatcher.CurrentDispatcher is the dispatcher of the calling thread, and Invoke
            // runs the enqueue synchronously on it; the message appears in the view's snackbar
            // with a "确定" action that does nothing.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                this.view.MsgSnackbar.MessageQueue.Enqueue(msg, "确定", delegate { });
            });
        }
        /// <summary>
        /// 判断字符串是否为空
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public bool IsEmpty(String str)
        {
            // Only null and "" count as empty; a string of spaces is not empty.
            if (null == str || "" == str)
            {
                return true;
            }
            return false;
        }
        #endregion
        #region 按钮事件
        /// <summary>
        /// 获取实名卡信息
        /// </summary>
        private async void OnReadIdCardCommandParam(object e)
        {
            // The card type comes straight from the view's combobox, so the view must be set
            // before this command runs.
            if (this.view.comboboxCard.SelectedValue == null)
            {
                this.ShowErrMsg("请选择实名卡类型");
                return;
            }
            // The reader result maps Data to name, Data5 to sex, Data7 to birthday, Data8 to ID
            // number, Data9 to address, Data6 to ethnicity name, and IdenId to the read
            // identifier.
            ResultModel dto = CommonRequest.Instance.ReadCard(this.view.comboboxCard.SelectedValue.ToString());
            if (!dto.Success)
            {
                this.ShowErrMsg(dto.Message);
                return;
            }
            this.IdCardName= dto.Data;
            this.SelectSex= dto.Data5;
            this.BirthDay= dto.Data7;
            this.IdenId= dto.IdenId;
            this.Address= dto.Data9;
            // A card read always switches the ID type back to the first entry, 身份证.
            this.SelectIdType = this.SourceIdType[0];
            this.IdCardNo = dto.Data8;
            //读取民族数据进行匹配
            if (this.SourceNation.Count == 0)
            {
                //获取民族数据
                KfNationModel countNationModel = new KfNationModel();
                countNationModel.organno = ApplicationVars.getCurOrganNo();
                List<KfNationModel> dtoNation = this.bba01Service.NationSelect(countNationModel);
                this.SourceNation.Clear();
                foreach (KfNationModel model in dtoNation.ToArray())
                {
                    this.SourceNation.Add(model);
                }

                // Ethnicity is matched by exact name equality; with no match the current selection
                // stays, which here is null because the list was empty before this load.
                if (!IsEmpty(dto.Data6))
                {
                    foreach(KfNationModel m in this.SourceNation)
                    {
                        if (m.nationname.Equals(dto.Data6))
                        {
                            this.SelectNation = m;
                            break;
                        }
                    }
                }
            }
            else
            {
                //进行民族匹配
                foreach (KfNationModel m in this.SourceNation)
                {
                    // string.Equals with a null argument returns false, so a missing ethnicity
                    // name matches nothing and the earlier selection is kept.
                    if (m.nationname.Equals(dto.Data6))
                    {
                        this.SelectNation = m;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 提交操作
        /// </summary>
        /// <param name="e"></param>
        private void OnSubmitCommandParam(object e)
        {
            // Null is turned into "" so the comparison below cannot throw; the ID number is
            // required only when this mode reads "Visible".
            var rt1 = (this.IsVisIdTypeMode ?? "").Trim();
            var rt2= (IsEmpty(this.IdCardNo)) ? true : false;
            if (rt1.Equals("Visible") && rt2)
            {
                this.ShowErrMsg("没有驾驶员身份证号");
                return;
            }
            // Submit needs an ethnicity with a code and an IdenId from a card read; either one
            // missing stops here with the prompt to read the card again.
            if (this.SelectNation == null || IsEmpty(this.SelectNation.nationno) || IsEmpty(this.IdenId))
            {
                this.ShowErrMsg("没有民族信息，请再次读卡识别");
                return;
            }            
            Dictionary<string, object> dicResult = new Dictionary<string, object>();
            ResultModel dto = this.bba01Service.ParamEdit(dicResult);            
            // Both service processes are started before the socket request, and the timer below
            // polls them while the blocking request runs.
            KfProcessModel reDto = this.bba01Service.StartKfOverTime();
            reDto = this.bba01Service.StartDSMidCom();
            TimerProcess timerProcess = TimerProcess.Instance;
            // The callback, registered with the arguments 1 and 1000, reassigns reDto on each run;
            // since GetDSMidComProcess runs second, its result is what the state check after the
            // request sees.
            timerProcess.TimerProcessAdd(() =>
            {
                reDto = this.bba01Service.GetKfOverTimeProcess();
                reDto = this.bba01Service.GetDSMidComProcess();
            }, 1, 1000);
            //住客: 房间, 入住记录, 证件与联系信息
            dicResult.Add("roomUid", this.roomModel == null ? null : this.roomModel.RoomUid);
            dicResult.Add("roomNo", this.roomModel == null ? null : this.roomModel.RoomNo);
            dicResult.Add("entryId", this.EntryId);
            dicResult.Add("Name", this.IdCardName);
            dicResult.Add("Sex", this.SelectSex);
            dicResult.Add("birthday", this.BirthDay);
            dicResult.Add("cardType", this.SelectIdType.CODEID);
            dicResult.Add("idenId", this.IdCardNo);
            dicResult.Add("cardno", this.CardNo);
            dicResult.Add("nation", this.SelectCountry?.countryid);
            dicResult.Add("ethnic", this.SelectNation.nationno);
            dicResult.Add("province", this.SelectProvince?.areacode);
            dicResult.Add("City", this.SelectCity?.areacode);
            dicResult.Add("district", this.SelectDistrict?.areacode);
            dicResult.Add("address", this.Address);
            dicResult.Add("phone", this.Phone);
            // The JSON request is sent over the router socket and its reply string is kept for
            // ParamResult; the polling timer is removed once the reply arrives.
            string strResult = RouterClientSocket.Instance.WriteClece(JsonConvert.SerializeObject(dicResult));
            TimerProcess.Instance.TimerProcessRemove();
            //中间件错误信息获取
            if (reDto.state == 1)
            {
                // When the process reports state 1, a message beginning with "001" lets submit
                // continue; any other message is shown on the view and submit stops with the
                // dialog left open.
                if (!reDto.errorMessage.Substring(0, 3).Equals("001"))
                {
                    view.ErrorMsg = reDto.errorMessage;
                    return;
                }
            }
            // The socket reply is checked by the service; on failure its message goes to the view
            // and the dialog stays open.
            dto = this.bba01Service.ParamResult(strResult);
            if (!dto.Success)
            {
                view.ErrorMsg = dto.Message;
                return;
            }

            // IsCallBack is set before closing so that code reacting to the close can tell the
            // submit succeeded.
            view.IsCallBack = true;
            //关闭弹出窗口
            this.view.IsOpen = false;
        }
        #endregion
    }
}
