/*
 * Wraps an ID-card reader service; Read checks that the reader's port is open, hands the caller's
 * dictionary to the reader, and reports failures by calling AppInvoke.BnErrInvoke through
 * BnEventInvokeAuto.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using BN_Utils.Log;
using BN_Utils.Utils.IdCard;

namespace BN_Base.Comm
{
    public class IdCardThread
    {
        /// <summary>
        /// 等待线程
        /// </summary>
        public static IdCardThread ReadingIdCardThread { get; set; } = null;

        public IIdCardService idCardService { get; set; }


        public IdCardThread(int idCardType)
        {
            if (idCardType.Equals(1))
                this.idCardService = new IdCardTyps.CvrIdCardReader();
            else
                this.idCardService = new IdCardTyps.CvrIdCardReader();
        }
        /// <summary>
        /// 读二代证1
        /// </summary>
        /// <returns></returns>
        public bool Read(ref Dictionary<string, object> req)
        {
            // isComOpen is read on a task, and Wait blocks the caller until that read finishes.
            var key = Task.Factory.StartNew(() => this.idCardService.isComOpen);
            key.Wait();
            // Short-circuit: ReadIdCard runs only when the port is open, and req is passed on by
            // reference.
            if (key.Result && idCardService.ReadIdCard(ref req))
            {
                return true;
            }
            else
            {
                // A closed port gives the not-connected text; an open port with a failed read
                // gives the read-failed text.
                string msg = key.Result == false ? "读卡器未连接" : "读取证件失败";
                ShowErrMsg(msg);
                return false;
            }
        }

        public void ShowErrMsg(string msg)
        {
            AppInvoke.BnEventInvokeAuto(() =>
            {
                AppInvoke.BnErrInvoke(this, msg);
            });
        }
    }
}
