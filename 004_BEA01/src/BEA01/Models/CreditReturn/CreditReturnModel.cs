
/*
 * Holds one returned credit-account record as plain settable properties: identifiers, a name,
 * start and end dates kept as strings, and four amounts stored as doubles.
 */
namespace BEA01.Models.CreditReturn
{
    /// <summary>
    /// 挂账会员回传的实体Model
    /// </summary>
    public class CreditReturnModel
    {
        public string coupId { get; set; }

        public string coupName { get; set; }

        public string mnemonic { get; set; }

        public string stratDate { get; set; }

        public string endDate { get; set; }

        public double currAmount { get; set; }

        public double payAmount { get; set; }

        public double offAmount { get; set; }

        public double maxAmount { get; set; }

    }
}
