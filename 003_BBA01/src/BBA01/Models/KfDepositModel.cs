/*
 * Holds one deposit payment tied to an order, with the amount as a double.
 */
namespace BBA01.Models
{
	public class KfDepositModel
	{
		public string No { get; set; }

		public string orderNo { get; set; }

		public string payName { get; set; }

		public double payAmount { get; set; }
	}
}
