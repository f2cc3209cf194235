/*
 * Holds the settings, shared state and helpers the check-in screen uses. Common.Config reads the
 * logged-in staff member, app settings and device id on each access, and keeps static flags the
 * screen sets and reads. KfIdentityService reads an ID card through CommonRequest and compares it
 * with the member's name and ID number. ServerConfig returns that service from a fixed list.
 * Receipt printing turns KfRoomInfoPrint rows into text lines and sends them to BN_PrintService;
 * the two CheckService classes differ only in the title they pass.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BBA01.IServices;
using BN_Utils.Services;
using DRAROTRA.IServices;

namespace BBA01.ViewModels.KfMode
{
    internal static partial class Common
    {
        /// <summary>
        /// 开房入住界面读写的本机设置与入住状态
        /// </summary>
        public static class Config
        {
            /// <summary>
            /// 登记人: 当前登录员工
            /// </summary>
            public static string staffId => BN_Base.Comm.Common.userInfo?.staffId;
            /// <summary>
            /// Printed on the receipt's operator line; null when no user is logged in, because of
            /// the null-conditional.
            /// </summary>
            public static string StaffCode => BN_Base.Comm.Common.userInfo?.code;
            /// <summary>
            /// 本机不存登录密码 (服务端凭登录的令牌认人)
            /// </summary>
            public static string PassWord => string.Empty;
            /// <summary>
            /// App settings are read on every access, so edits to the loaded configuration show up
            /// at once; a missing key gives null.
            /// </summary>
            public static string ruleId => ConfigurationManager.AppSettings["KfRuleId"];
            public static string PmsCode => ConfigurationManager.AppSettings["PmsCode"];
            /// <summary>
            /// Uses the shared device id, or the Device of a new LoginInfo when that id is null.
            /// </summary>
            public static string DeviceId => BN_Base.Comm.Common.deviceId ?? new BN_Base.Common.LoginInfo().Device;
            /// <summary>
            /// 入住小票的纸型设置文件 (程序目录下)
            /// </summary>
            public static string ReceiptConfig => ConfigurationManager.AppSettings["ReceiptConfig"];

            /// <summary>
            /// These flags are static, so every check-in screen in the process shares one set of
            /// values. Nothing in this file resets them.
            /// </summary>
            public static bool EnterContinue { get; set; }
            public static string ChangeOccupied { get; set; }
            public static string ChangeStayDays { get; set; }
            public static string ChangeRoom { get; set; }
            public static bool RichTip { get; set; }
            public static int KfVedioState { get; set; }
            public static bool KfCheckInIsShow { get; set; }
            public static bool IsCheckedMultRoom { get; set; }
            public static bool IsCheckInSuccess { get; set; }
        }
    }

    /// <summary>
    /// 入住小票的打印次数
    /// </summary>
    public static class KfCheckIo
    {
        /// <summary>
        /// A static counter shared across the process; no code here changes it.
        /// </summary>
        public static int KfPrintNum { get; set; }
    }

    /// <summary>
    /// 登记时拍的照片
    /// </summary>
    public static class KfLogisticsControl
    {
        public static string cameraHtmlPath { get; set; }
    }

    /// <summary>
    /// 读设置文件: 根节点的值 (无文件时 null)
    /// </summary>
    public static class XmlOp
    {
        public static string Read(string path)
        {
            // Returns the text of the root element, which includes the text of all its
            // descendants. A missing file gives null; a file that exists but is not valid XML
            // makes XDocument.Load throw.
            return File.Exists(path) ? XDocument.Load(path).Root?.Value : null;
        }
    }

    /// <summary>
    /// 会员入住前核对证件
    /// </summary>
    public interface IDeviceService
    {
        bool CheckIdentity(DRAROTRA.BAA01Model setting, string name, string idCard);
    }

    /// <summary>
    /// 证件核对: 设置的身份证读卡器 (CommonRequest) 读到的证件须与会员的相同
    /// </summary>
    public class KfIdentityService : IDeviceService
    {
        public bool CheckIdentity(DRAROTRA.BAA01Model setting, string name, string idCard)
        {
            // CommonRequest reports failure when no card reader is set up, the read fails, or no
            // ID number was read.
            var card = CommonRequest.Instance.ReadCard("1");
            if (!card.Success)
            {
                BN_Utils.Utils.MessageUtil.ShowErrorAsync(card.Message, "提示");
                return false;
            }
            // The name must always match exactly. The ID number is compared only when idCard is
            // not the empty string. For example, idCard "" checks the name alone, while a null
            // idCard is compared against the card's number, so that check fails whenever a number
            // was read.
            if (card.Data != name || (idCard != "" && card.Data8 != idCard))
            {
                BN_Utils.Utils.MessageUtil.ShowErrorAsync("证件与会员信息不符", "提示");
                return false;
            }
            return true;
        }
    }

    public static class ServerConfig
    {
        /// <summary>
        /// Built once when the type is first used. GetService&lt;T&gt; returns the first entry
        /// assignable to T, so GetService&lt;IDeviceService&gt;() returns this KfIdentityService
        /// and any unrelated T returns null.
        /// </summary>
        private static readonly List<object> services = new List<object> { new KfIdentityService() };

        public static T GetService<T>() where T : class
        {
            return services.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// 入住的房间与房价 (入住小票的一行)
    /// </summary>
    public class KfRoomInfoPrint
    {
        public string RoomNo { get; set; }
        public string RoomTypeName { get; set; }
        public string ComeTime { get; set; }
        public string LeaveTime { get; set; }
        public double Price { get; set; }
        public string CustName { get; set; }
    }

    /// <summary>
    /// 入住小票 (打印到设置的打印机)
    /// </summary>
    internal static class KfCheckInReceipt
    {
        public static void Print(string title, List<KfRoomInfoPrint> list, string roomNo)
        {
            // The header has three lines: the room passed in, the operator code, and the current
            // local time to the minute.
            var lines = new List<string> { "房号: " + roomNo, "操作员: " + Common.Config.StaffCode, "时间: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm") };
            // One line per room, with the price at two decimals, e.g. 168 prints as "168.00"; list
            // must not be null.
            lines.AddRange(list.Select(r => $"{r.RoomNo} {r.RoomTypeName} {r.CustName} {r.ComeTime} - {r.LeaveTime} {r.Price:0.00}"));
            BN_PrintService.Print(title, lines);
        }
    }
}

namespace BBA01.ViewModels.KfMode.ReceiptPaper
{
    /// <summary>
    /// 小票纸 (设置 Print002 为 1) 的入住票
    /// </summary>
    public static class CheckService
    {
        public static bool CheckPaper(string setValue)
        {
            // Trims the value before comparing, so " 1 " gives true, "01" gives false, and null
            // gives false because null?.Trim() is null.
            return setValue?.Trim() == "1";
        }

        public static void InitReceiptPrint(List<KfRoomInfoPrint> list, string roomNo, IBAA01Service baa01Service, IBBA01Service bba01Service)
        {
            // Only the title differs from the normal-paper printout; both services go through
            // KfCheckInReceipt.Print.
            KfCheckInReceipt.Print("入住票", list, roomNo);
        }
    }
}

namespace BBA01.ViewModels.KfMode.ReceiptPrint
{
    /// <summary>
    /// 普通打印纸的入住单
    /// </summary>
    public static class CheckService
    {
        public static void InitReceiptPrint(List<KfRoomInfoPrint> list, string roomNo, IBAA01Service baa01Service, IBBA01Service bba01Service)
        {
            // Same printout as the receipt-paper path, with the title "入住单".
            KfCheckInReceipt.Print("入住单", list, roomNo);
        }
    }
}
