/*
 * Adds an order id and discount fields, all strings, to the members inherited from OrderBaseReq;
 * the constructor sets none of them.
 */
namespace BEA01.Dto.request
{
	public class SingleItemDiscReq : OrderBaseReq
	{
		public string orderId
		{
			get;
			set;
		}
		public string inDiscType
		{
			get;
			set;
		}
		public string discRatio
		{
			get;
			set;
		}
		public string discAmt
		{
			get;
			set;
		}
		public string discNum
		{
			get;
			set;
		}
		public string amount
		{
			get;
			set;
		}
		public SingleItemDiscReq()
		{
		}
	}
}
