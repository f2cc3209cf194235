/*
 * Request for issuing a card of a special type: nested objects carry the head counts, the flags
 * and the chosen type code.
 */
namespace DRAROTRA.Models.WebModels
{
    /// <summary>
    /// 特殊卡种发牌的请求: 人数与卡种
    /// </summary>
    public class PrepareToIssueModel117_Request
    {
        /// <summary>
        /// Get-only and created with the request, so callers fill the nested objects in place; they
        /// are never null.
        /// </summary>
        public IssueInfoModel IssueInfo { get; } = new IssueInfoModel();

        public CardInfoModel CardInfo { get; } = new CardInfoModel();

        public class IssueInfoModel
        {
            public CountsModel Counts { get; } = new CountsModel();

            public bool IsSpecialCard { get; set; }

            /// <summary>
            /// 发牌前需确认
            /// </summary>
            public bool NeedConfirm { get; set; }

            public bool IncludeFlightData { get; set; }
        }

        public class CountsModel
        {
            /// <summary>
            /// PrepareToIssueViewModel sends ChildCount as childnum and puts AdultCount into the
            /// remark text.
            /// </summary>
            public int AdultCount { get; set; }

            public int ChildCount { get; set; }
        }

        public class CardInfoModel
        {
            public SpecialTypeModel SpecialType { get; } = new SpecialTypeModel();
        }

        public class SpecialTypeModel
        {
            public string TypeCode { get; set; }
        }
    }
}
