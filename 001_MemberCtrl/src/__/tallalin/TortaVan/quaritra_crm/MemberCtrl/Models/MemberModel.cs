using System.Collections.Generic;
using Utility.Tool.Controls;
using Utility.Tool.Models;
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
        public List<VIPItemCountModel> items { get; set; }
        public double giveAmt { get; set; }
        public double realAmt { get; set; }
        public string gradeId { get; set; }
        public List<MCFaceInfoModel> faceImgs { get; set; }
    }
}
