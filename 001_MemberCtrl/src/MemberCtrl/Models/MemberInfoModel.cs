using System.Collections.Generic;
using Newtonsoft.Json;

namespace MemberCtrl.Models
{
    /// <summary>
    /// The lowercase properties are the JSON shape. The PascalCase members marked JsonIgnore are
    /// the names code uses, and several of them share storage with a lowercase property. Renaming a
    /// lowercase property changes its JSON key.
    /// </summary>
    public class MemberInfoModel
    {
        /// <summary>
        /// 会员生日
        /// </summary>
        public string birthday
        {
            get;set;
        }
        /// <summary>
        /// 会员等级开始日期
        /// </summary>
        public string startDate
        {
            // The value is stored in the public field StartDate. Writing either name changes both,
            // so code and JSON always agree.
            get => StartDate; set => StartDate = value;
        }
        /// <summary>
        /// 会员等级截止日期
        /// </summary>
        public string endDate
        {
            get => EndDate; set => EndDate = value;
        }
        /// <summary>
        /// 会员头像
        /// </summary>
        public string imgs
        {
            get;set;
        }
        /// <summary>
        /// 会员开卡日期
        /// </summary>
        public string openDate
        {
            get;set;
        }
        /// <summary>
        /// 是否发送短信
        /// </summary>
        public int isSendMessage
        {
            get;set;
        }
        /// <summary>
        /// 性别
        /// </summary>
        public int sex
        {
            // Forwards to the Sex field. The value is an int here, while MemberSaleModel.sex is a
            // string.
            get => Sex; set => Sex = value;
        }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string memberId
        {
            get;set;
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark
        {
            get => Remark; set => Remark = value;
        }
        /// <summary>
        /// 身份证号
        /// </summary>
        public string idcardno
        {
            get => IdCardNo; set => IdCardNo = value;
        }
        /// <summary>
        /// 住址
        /// </summary>
        public string address
        {
            get => Address; set => Address = value;
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string memberName
        {
            get;set;
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string phone
        {
            get;set;
        }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo
        {
            get;set;
        }
        /// <summary>
        /// 会员卡状态
        /// </summary>
        public int cardStatus
        {
            get;set;
        }
        /// <summary>
        /// 旧的storeId
        /// </summary>
        public string oldStoreId
        {
            get;set;
        }

        /// <summary>
        /// These public fields are marked JsonIgnore because Newtonsoft serializes public fields by
        /// default. Without it, each value would be written twice, under keys that differ only by
        /// case.
        /// </summary>
        [JsonIgnore] public string StartDate;
        [JsonIgnore] public string EndDate;
        [JsonIgnore] public int Sex;
        [JsonIgnore] public string Remark;
        [JsonIgnore] public string IdCardNo;
        [JsonIgnore] public string Address;
        /// <summary>
        /// This is a read/write alias of birthday, so setting BirthDay also changes the serialized
        /// birthday.
        /// </summary>
        [JsonIgnore] public string BirthDay { get => birthday; set => birthday = value; }
        /// <summary>
        /// This alias is read-only. To change the opening date, set openDate.
        /// </summary>
        [JsonIgnore] public string OpenDate => openDate;

        /// <summary>
        /// 会员的卡
        /// </summary>
        [JsonIgnore] public MemberCardModel Card { get; set; }

        /// <summary>
        /// 本次售卡/充值的单号
        /// </summary>
        [JsonIgnore] public string UpdateId { get; set; }
    }
    /// <summary>
    /// The count fields are ints, and isLimit is an int flag rather than a bool. The items list
    /// stays null when the JSON has no items key.
    /// </summary>
    public class MemberItemsModel
    {
        /// <summary>
        /// 套餐ID
        /// </summary>
        public string groupId
        {
            get;set;
        }
        /// <summary>
        /// 总的次数
        /// </summary>
        public int totalNum
        {
            get;set;
        }
        /// <summary>
        /// 限制的次数
        /// </summary>
        public int limitNum
        {
            get;set;
        }
        /// <summary>
        /// 是否限制
        /// </summary>
        public int isLimit
        {
            get;set;
        }
        /// <summary>
        /// 套餐名
        /// </summary>
        public string pkgName
        {
            get;set;
        }
        /// <summary>
        /// 套餐详情
        /// </summary>
        public List<Item> items
        {
            get;set;
        }
    }
    /// <summary>
    /// itemPrice is a string, so it must be parsed before any arithmetic.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// itemId
        /// </summary>
        public string itemId
        {
            get;set;
        }
        /// <summary>
        /// itemName
        /// </summary>
        public string itemName
        {
            get;set;
        }
        /// <summary>
        /// item价格
        /// </summary>
        public string itemPrice
        {
            get;set;
        }
    }
    /// <summary>
    /// Every field here is a string, including cardStatus, isSendMessage and sex, which are ints in
    /// MemberInfoModel. Values therefore serialize as JSON strings, and callers must convert
    /// numbers before assigning them.
    /// </summary>
    public class MemberSaleModel
    {
        /// <summary>
        /// 等级ID
        /// </summary>
        public string gradeId
        {
            get;set;
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string memberCardName
        {
            get;set;
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark
        {
            get;set;
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string phone
        {
            get;set;
        }
        /// <summary>
        /// 会员生日
        /// </summary>
        public string birthday
        {
            get;set;
        }
        /// <summary>
        /// 会员卡类型ID
        /// </summary>
        public string cardTypeId
        {
            get;set;
        }
        /// <summary>
        /// 开始日期
        /// </summary>
        public string startDate
        {
            get;set;
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        public string endDate
        {
            get;set;
        }
        /// <summary>
        /// 会员卡使用截至日
        /// </summary>
        public string validity
        {
            get;set;
        }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo
        {
            get;set;
        }
        /// <summary>
        /// 地址
        /// </summary>
        public string address
        {
            get;set;
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string password
        {
            get;set;
        }
        /// <summary>
        /// 员工ID
        /// </summary>
        public string staffId
        {
            get;set;
        }
        /// <summary>
        /// 开卡日期
        /// </summary>
        public string openDate
        {
            get;set;
        }
        /// <summary>
        /// 会员卡状态
        /// </summary>
        public string cardStatus
        {
            get;set;
        }
        /// <summary>
        /// 是否发送短信
        /// </summary>
        public string isSendMessage
        {
            get;set;
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string name
        {
            get;set;
        }
        /// <summary>
        /// 性别
        /// </summary>
        public string sex
        {
            get;set;
        }
        /// <summary>
        /// 身份证号
        /// </summary>
        public string idcardno
        {
            get;set;
        }
    }
}
