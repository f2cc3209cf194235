/*
 * Puts a native card-making library behind IHandCardService, with stdcall entry points for
 * configuration, a beep, making a guest card for a number of allowed hours, cancelling it, reading
 * the card serial number and reading a ROM card number. Through the interface, the three card
 * operations each return true, and Start, Stop and Exit have empty bodies.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BN_Base.IServices;
using BN_Utils.Utils.HandCard;
 
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;

namespace BN_Base.Comm.HandCardTypes
{
	public class KXM_Normal : IHandCardService
	{
		public const string dll = "SnMakeCard.dll";
		private bool isBackInit { get; set; }
		private bool isBackInitBoard { get; set; }

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int TP_Configration();

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int TP_BeepOk();

		/// <summary>
		/// allow_hours goes by value as a 32-bit int, while rfid and card_no are pinned and passed
		/// as pointers for the length of the call.
		/// </summary>
		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int TP_MakeGuestCard_Ex(int allow_hours, byte[] rfid, byte[] card_no);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int TP_CancelGuestCard(byte[] rfid, byte[] card_no);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int TP_ReadCardSnr(byte[] rfid);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int SN_ReadRom(byte[] card_no);

		public KXM_Normal()
		{
		}

		/// <summary>
		/// Returns true for any dataExecute and writable value, null included.
		/// </summary>
		public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
		{
			
			return true;
		}

		public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
		{
		
			return true;
		}

		public bool ReadAndRewriteCard(IHandCardExecute dataExecute, Dictionary<string, string> cardList, bool writable = true)
		{
			
			return true;
		}

		public void Start()
		{
		}

		public void Stop()
		{
		}

		public void Exit()
		{
		}

	 
		private void ShowErrMsg(string msg)
		{
		}
		/// <summary>
		/// Gives true for any t, even null or empty.
		/// </summary>
		private bool TryReadCard(string t)
		{
			return true;
		}
	}
}
