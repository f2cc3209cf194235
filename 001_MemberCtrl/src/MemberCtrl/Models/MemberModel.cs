/*
 * Two member-card data models that Newtonsoft.Json fills from lower-case and snake_case JSON
 * fields. Each class then exposes those same values again through [JsonIgnore] PascalCase
 * properties, so the aliases add no extra keys when serialized. MemberCardDetailModel holds one
 * card's full detail, and MemberCardModel holds a card summary with item counts and face images.
 */
using System.Collections.Generic;
using MemberCtrl.Models.Face;
using Newtonsoft.Json;

namespace MemberCtrl.Models
{
    public class MemberCardDetailModel
    {
        public string id { get; set; }
        public string code { get; set; }
        public int type { get; set; }
        public string card_no { get; set; }
        public double amount { get; set; }
        public double real_amt { get; set; }
        public double give_amt { get; set; }
        public int sex { get; set; }
        public string card_type_id { get; set; }
        public string cardType { get; set; }
        public string idcardno { get; set; }
        public string phone { get; set; }
        public string birthday { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string openDate { get; set; }
        public string typename { get; set; }
        public string address { get; set; }
        public string remark { get; set; }
        public string name { get; set; }
        public string validity { get; set; }
        public int card_status { get; set; }
        public int isSendMessage { get; set; }

        [JsonIgnore] public string RealName => name;
        /// <summary>
        /// Only sex == 1 maps to the first label, so 0, 2 or any unexpected value all map to the
        /// second.
        /// </summary>
        [JsonIgnore] public string Gender => sex == 1 ? "男" : "女";
        [JsonIgnore] public string Phone => phone;
        [JsonIgnore] public string Remark => remark;
        /// <summary>
        /// A null birthday falls back to a fixed date string, but an empty string is passed through
        /// unchanged.
        /// </summary>
        [JsonIgnore] public string BirthDay => birthday ?? "2000-01-01T00:00:00";
        [JsonIgnore] public string OpenDate => openDate;
        [JsonIgnore] public string ExpireTime => endDate;
        [JsonIgnore] public string Number => card_no;
        /// <summary>
        /// Balance, Money and DonationPrice read three separate fields (amount, real_amt,
        /// give_amt), so one is not derived from the others.
        /// </summary>
        [JsonIgnore] public double Balance => amount;
        [JsonIgnore] public double Money => real_amt;
        [JsonIgnore] public double DonationPrice => give_amt;
        [JsonIgnore] public string CardTypeId => card_type_id;
    }

    public class MemberCardModel
    {
        public string cardId { get; set; }
        public string memberId { get; set; }
        public string cardNo { get; set; }
        public string cardName { get; set; }
        public string cardType { get; set; }
        public string typeId { get; set; }
        public string memberName { get; set; }
        public string phone { get; set; }
        public string storeName { get; set; }
        public string cardUid { get; set; }
        public string statusVal { get; set; }
        public int cardStatus { get; set; }
        public double amount { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public int type { get; set; }
        /// <summary>
        /// Stays null when the JSON omits the field, so readers must check before iterating.
        /// </summary>
        public List<VIPItemCountModel> items { get; set; }
        public double giveAmt { get; set; }
        public double realAmt { get; set; }
        public string gradeId { get; set; }
        public List<MCFaceInfoModel> faceImgs { get; set; }

        /// <summary>
        /// Unlike most aliases this one is settable and writes through to cardNo, so a change here
        /// is serialized under the JSON name.
        /// </summary>
        [JsonIgnore] public string CardNo { get => cardNo; set => cardNo = value; }
        [JsonIgnore] public string CardType => cardType;
        [JsonIgnore] public string CardTypeName => cardName;
        [JsonIgnore] public string StoreName => storeName;
        [JsonIgnore] public double Balance => amount;
        [JsonIgnore] public string CardUid { get => cardUid; set => cardUid = value; }
        [JsonIgnore] public int MemberType => type;
        /// <summary>
        /// BackColor, ForeColor, Icon and AllowModify have no JSON backing, so they keep their
        /// defaults after deserialization until the caller sets them.
        /// </summary>
        [JsonIgnore] public string BackColor { get; set; }
        [JsonIgnore] public string ForeColor { get; set; }
        [JsonIgnore] public string Icon { get; set; } = "CreditCard";
        [JsonIgnore] public string ButtonContent => statusVal;
        [JsonIgnore] public string TypeId => typeId;
        /// <summary>
        /// The explicit double-to-decimal cast throws OverflowException for NaN, infinity or
        /// out-of-range values; for example, 250.75 becomes 250.75m.
        /// </summary>
        [JsonIgnore] public decimal TotalAmount => (decimal)realAmt;
        [JsonIgnore] public decimal ExtraAmount => (decimal)giveAmt;
        [JsonIgnore] public bool AllowModify { get; set; }
    }
}
