/*
 * Holds a card type as the card-type-info request returns it, together with the fields of a
 * recharge card submission. The lowercase properties rcgGiveGrades, typeinfo and pkglist wrap
 * private backing fields, and their names match the JSON keys. CardTypeAttrVMs is left out of JSON
 * and builds a new one-item list on every read, so edits to the returned list are not kept. That
 * item pairs the discount attribute code with typeinfo's discount as a string: a discount of 85
 * gives "85", and a null typeinfo gives "100".
 */
using System.Collections.Generic;
using MemberCtrl.Enums;
using MemberCtrl.Models;
using Newtonsoft.Json;

namespace MemberCtrl.Dto
{
    /// <summary>
    /// Used as the reply type of the card type info request, and its recharge fields are also set
    /// on the client side before submission.
    /// </summary>
    public class CardTypeInfo
    {
        private List<RcgGiveModel> _rcgGiveGrades;
        private MemberTypeInfoModel _typeinfo;

        private List<MemberItemsModel> _pkglist;
        public List<RcgGiveModel> rcgGiveGrades
        {
            get { return _rcgGiveGrades; }
            set { _rcgGiveGrades = value; }
        }

        public MemberTypeInfoModel typeinfo
        {
            get { return _typeinfo; }
            set { _typeinfo = value; }
        }

        public List<MemberItemsModel> pkglist
        {
            get { return _pkglist; }
            set { _pkglist = value; }
        }

        /// <summary>
        /// 卡种ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 卡种名称
        /// </summary>
        public string Name { get; set; }

        #region 充值提交的卡信息 (cardInfo)
        /// <summary>
        /// Money fields are doubles, not decimals, and get no rounding or range check here.
        /// </summary>
        public double Discount { get; set; }
        public double OffAmount { get; set; }
        public double BookAmount { get; set; }
        public double FaceValue { get; set; }
        public double CardFee { get; set; }
        public string CardTypeId { get; set; }
        public string CardTypeName { get; set; }
        /// <summary>
        /// 会员号或卡号
        /// </summary>
        public string Data { get; set; }
        /// <summary>
        /// 查询方式
        /// </summary>
        public int DataType { get; set; }
        /// <summary>
        /// 扣款项 (JSON)
        /// </summary>
        public string GoodItem { get; set; }
        public string SellerID { get; set; }
        public string noteID { get; set; }
        public bool FaceFlag { get; set; }
        #endregion

        /// <summary>
        /// 卡种属性 (折扣)
        /// </summary>
        [JsonIgnore]
        public List<CardTypeAttr> CardTypeAttrVMs => new List<CardTypeAttr>
        {
            new CardTypeAttr { Id = MemberAttributeType.Dsc.Code, Value = (typeinfo?.discount ?? 100).ToString() }
        };
    }

    /// <summary>
    /// 卡种的一项属性
    /// </summary>
    public class CardTypeAttr
    {
        /// <summary>
        /// Holds an attribute code, for example the discount code used by CardTypeAttrVMs.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The attribute value is always kept as text, so numeric values are converted with
        /// ToString before they are stored.
        /// </summary>
        public string Value { get; set; }
    }
}
