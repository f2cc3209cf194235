/*
 * Puts a serial-port card reader behind IHandCardService: OpenComm opens a numbered port,
 * CloseComm closes it, ReaderBeep sounds a given number of beeps, and ID_Read and ID_Write read
 * and write card IDs through byte buffers. Through the interface, the three card operations each
 * return true, and Start, Stop and Exit have empty bodies.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BN_Base.IServices;
using BN_Utils.Utils.HandCard;
 
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;

namespace BN_Base.Comm.HandCardTypes
{
	public class SM51_Normal : IHandCardService
	{
		public const string dll = "SM51.DLL";
		private bool isBackInit { get; set; }
		private bool isBackReadCardIng { get; set; }
		private bool isBackInitBoard { get; set; }

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int OpenComm(Int32 port);

		/// <summary>
		/// Declared void, so closing the port reports no status.
		/// </summary>
		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern void CloseComm();

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int ReaderBeep(Int32 beeps);

		/// <summary>
		/// len is passed by reference, so the native side can write back into the caller's variable
		/// a length that the caller reads after the call.
		/// </summary>
		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int ID_Read(byte[] rfid, ref Int32 len);

		[DllImport(dll, CallingConvention = CallingConvention.StdCall)]
		public static extern int ID_Write(byte[] rfid, int type, byte[] shoe, byte[] reRfid);

		public SM51_Normal()
		{
		}

		private void BackInit()
		{
		
		}

		/// <summary>
		/// Returns true for any dataExecute and writable value.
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
	}
}
