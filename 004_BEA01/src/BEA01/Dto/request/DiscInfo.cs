/*
 * Holds one discount's data as plain settable properties with no checks or logic, so any string
 * field a caller leaves unset stays null.
 */
namespace BEA01.Dto.request
{
	public class DiscInfo
	{
		public string discId
		{
			get;
			set;
		}
		public string discType
		{
			get;
			set;
		}
		/// <summary>
		/// This is the only numeric property and starts at 0; discAmt, discRate and amount below
		/// are strings, so callers must parse them themselves.
		/// </summary>
		public double discAmount
		{
			get;
			set;
		}
		public string selFlg
		{
			get;
			set;
		}
		public string id
		{
			get;
			set;
		}
		public string postion
		{
			get;
			set;
		}
		public string discName
		{
			get;
			set;
		}
		public string discTypeName
		{
			get;
			set;
		}
		public string orderId
		{
			get;
			set;
		}
		public string itemId
		{
			get;
			set;
		}
		public string amount
		{
			get;
			set;
		}
		public string discNum
		{
			get;
			set;
		}
		public string discRate
		{
			get;
			set;
		}
		public string discAmt
		{
			get;
			set;
		}
		public string inDiscType
		{
			get;
			set;
		}
		public string cardNo
		{
			get;
			set;
		}
		public string discTypeVal
		{
			get;
			set;
		}
		public string itemName
		{
			get;
			set;
		}
		public DiscInfo()
		{
		}
	}
}
