/*
 * Wraps a door-card issuer service chosen by type number; each write or clear method checks that a
 * service was set, passes the request and response dictionaries to it, and otherwise reports an
 * error through AppInvoke.BnErrInvoke and returns false.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using BN_Utils.Log;
using BN_Utils.Utils.DoorCard;

namespace BN_Base.Comm
{
    public class ReadDoorCardThread
    {
        /// <summary>
        /// 等待线程
        /// </summary>
        public static ReadDoorCardThread ReadingDoorCardThread { get; set; } = null;

        public IDoorCardService doorCardService { get; set; }


        /// <summary>
        /// Type 1 selects AS_Door and type 2 selects DP_Door; any other value leaves
        /// doorCardService null, so later calls take the error path unless the property is
        /// assigned.
        /// </summary>
        public ReadDoorCardThread(int doorType)
        {
            if (doorType.Equals(1))
                this.doorCardService = new DoorCardTypes.AS_Door();
            else
                if (doorType.Equals(2))
                this.doorCardService = new DoorCardTypes.DP_Door();
        }

        public bool WriteDoor(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            // The null check runs on a task and Wait blocks until it finishes; the other two
            // methods repeat the same pattern.
            var key = Task.Factory.StartNew(() => this.doorCardService != null);
            key.Wait();
            if (key.Result)
            {
                doorCardService.WriteDoorCard(req, ref resp);
                // True means only that a service was present and called; nothing in resp is
                // inspected here.
                return true;
            }
            else
            {
                // This branch is reached only when no service is set, so key.Result is false and
                // msg is always the issuer-not-set text.
                string msg = key.Result == false ? "未设置门卡发卡器" : "读取证件失败";
                ShowErrMsg(msg);
                return false;
            }
        }

        public bool WriteDoorToge(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            var key = Task.Factory.StartNew(() => this.doorCardService != null);
            key.Wait();
            if (key.Result)
            {
                doorCardService.WriteDoorTogeCard(req, ref resp);
                return true;
            }
            else
            {
                string msg = key.Result == false ? "未设置门卡发卡器" : "读取证件失败";
                ShowErrMsg(msg);
                return false;
            }
        }

        public bool ClearDoor(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            var key = Task.Factory.StartNew(() => this.doorCardService != null);
            key.Wait();
            if (key.Result)
            {
                doorCardService.ClearDoorCard(req, ref resp);
                return true;
            }
            else
            {
                string msg = key.Result == false ? "未设置门卡发卡器" : "读取证件失败";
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
