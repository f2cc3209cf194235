/*
 * Puts a card reader behind IHandCardService by declaring stdcall entry points of a native library
 * that read a card's RFID, set or clear a card, and build or decode a QR code. Through the
 * interface, ReadAndWriteCard, ReadAndClearCard and ReadAndRewriteCard each return true, and
 * Start, Stop and Exit have empty bodies, so callers get success without any native call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BN_Base.IServices;
using BN_Utils.Utils.HandCard;
 
namespace BN_Base.Comm.HandCardTypes
{
	public class KXM_MF2017 : IHandCardService
	{
		/// <summary>
		/// Every DllImport below names this library, and the runtime loads it at the first extern
		/// call, not when the class is constructed.
		/// </summary>
		public const string dll = "MF2017Reader_Pub.dll";
		private bool isBackWorking { get; set; }


		public IBNBaseService bnService { get; set; }

		/// <summary>
		/// Initialised to an empty thread-safe map, so callers can add entries without a null
		/// check.
		/// </summary>
		public ConcurrentDictionary<string, string> CardList { get; set; } = new ConcurrentDictionary<string, string>();

		/// <summary>
		/// Each byte array is pinned and passed as a pointer to its data, so the caller must
		/// allocate it large enough for whatever the native side writes.
		/// </summary>
		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int ReadRFID(Byte[] RFID);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int SetCard(Byte[] RFID);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int ClearCard(Byte[] RFID);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int BulidQrCode(int type, Byte[] Hand, Byte[] QRCode);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int DecodeQrCode(Byte[] QRCode, Byte[] QRInfo);

		public KXM_MF2017()
		{
		}

		/// <summary>
		/// Returns true whatever dataExecute and writable hold, including a null dataExecute.
		/// </summary>
		public bool ReadAndWriteCard(IHandCardExecute dataExecute, bool writable = true)
		{
			
			return true;
		}

		public bool ReadAndClearCard(IHandCardExecute dataExecute, bool isNeedClear = true)
		{
		
			return true;
		}

		/// <summary>
		/// The result is true for any cardList, whether it is null, empty or full.
		/// </summary>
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

	 
		private void BackWork()
		{
			
		}

		private string ReadDecodedData(string t)
		{
			
			return string.Empty;
		}

		private void ShowErrMsg(string msg)
		{
		}

		private bool TryReadCard(string t)
		{
			return true;
		}

		private void BackInitBoard()
		{
			
		}

		private void BackInitDevice()
		{
			
		}
	}
}
