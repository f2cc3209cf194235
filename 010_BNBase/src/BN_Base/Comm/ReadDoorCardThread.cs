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


        public ReadDoorCardThread(int doorType)
        {
            if (doorType.Equals(1))
                this.doorCardService = new CYDoorCardCardService();
            else
                if (doorType.Equals(2))
                this.doorCardService = new BhDoorCardService();
        }

        public bool WriteDoor(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            var key = Task.Factory.StartNew(() => this.doorCardService.Connect());
            key.Wait();
            if (key.Result)
            {
                doorCardService.WriteCpuToDoor(req, ref resp);
                return true;
            }
            else
            {
                string msg = key.Result == false ? this.doorCardService.ErrMsg : "读取证件失败";
                ShowErrMsg(msg);
                return false;
            }
        }

        public bool WriteDoorToge(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            var key = Task.Factory.StartNew(() => this.doorCardService.Connect());
            key.Wait();
            if (key.Result)
            {
                doorCardService.WriteDoorToge(req, ref resp);
                return true;
            }
            else
            {
                string msg = key.Result == false ? this.doorCardService.ErrMsg : "读取证件失败";
                ShowErrMsg(msg);
                return false;
            }
        }

        public bool ClearDoor(Dictionary<string, string> req, ref Dictionary<string, string> resp)
        {
            var key = Task.Factory.StartNew(() => this.doorCardService.Connect());
            key.Wait();
            if (key.Result)
            {
                doorCardService.ClearDoor(req, ref resp);
                return true;
            }
            else
            {
                string msg = key.Result == false ? this.doorCardService.ErrMsg : "读取证件失败";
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
