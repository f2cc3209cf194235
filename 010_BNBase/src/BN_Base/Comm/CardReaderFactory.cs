/*
 * Turns the reader settings held in Common into reader instances and assigns them to the static
 * Reader properties of the hand, staff and member card handlers. It also creates the ID card and
 * door card threads. A setting that matches no known reader leaves that handler's Reader null.
 * ComPorts parses port lists for the Mingwah RF reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BN_Base.Comm.HandCardTypes;
using BN_Base.Comm.MemberCardTypes;
using BN_Base.IServices;
using BN_Utils.Utils.HandCard;
using BN_Utils.Utils.MemberCard;
using BN_Utils.Utils.StaffCard;

namespace BN_Base.Comm
{
    /// <summary>
    /// 按设置选读卡器: 程序启动时 (设置读入 Common 之后) 调用一次 InitCardReaders.
    /// 视图模型用 ActDllHandler / StaffCardHandler / MemberCardHandler 的 SetReadMode(this) 开始读卡, StopReadMode() 停止.
    /// </summary>
    public static class CardReaderFactory
    {
        /// <summary>
        /// 按 Common 的设置设定各读卡器 (未设置的为 null: 不读卡)
        /// </summary>
        public static void InitCardReaders()
        {
            // Resolved once and shared by every hand card reader that needs the base service.
            IBNBaseService service = Ioc.Container.Instance.Resolve<IBNBaseService>();
            ActDllHandler.Reader = CreateHandCardService(Common.handCardType, service);
            StaffCardHandler.Reader = CreateStaffCardService(Common.StaffCardTypeCom);
            MemberCardHandler.Reader = CreateMemberCardService(Common.memberCardType, Common.memberCardTypeCom);
            IdCardThread.ReadingIdCardThread = new IdCardThread(Common.IDCARD_TYPE);
            // With no sysConfig loaded, the door card thread gets lock type 0.
            ReadDoorCardThread.ReadingDoorCardThread = new ReadDoorCardThread(Common.sysConfig?.rfLockType ?? 0);
        }

        /// <summary>
        /// 手牌读卡器: handCardType = 驱动类名 (不分大小写)
        /// </summary>
        public static IHandCardService CreateHandCardService(string handCardType, IBNBaseService service)
        {
            // Null becomes "" and the name is trimmed and upper-cased invariantly, so " kxm_mf2017
            // " matches KXM_MF2017; unmatched names give null.
            switch ((handCardType ?? "").Trim().ToUpperInvariant())
            {
                case "TG_NORMAL": return new TG_Normal();
                case "SM51_NORMAL": return new SM51_Normal();
                case "KXM_NORMAL": return new KXM_Normal();
                case "KXM_MF2017": return new KXM_MF2017 { bnService = service };
                case "DP_QR_V2_NORMAL": return new DP_QR_V2_Normal();
                case "RF008HANDCARDREADER": return new Rf008HandCardReader { bnService = service };
                case "SN305_NORMAL": return new SN305_Normal();
                case "YAOAN_NORMAL": return new YaoAn_Normal();
                case "AS_NORMAL": return new AS_Normal { bnService = service };
                case "AS_OFFLINEQR": return new AS_OfflineQR { bnService = service };
                // Qualified because the staff and member card namespaces also define a
                // SerialPort_Normal.
                case "SERIALPORT_NORMAL": return new HandCardTypes.SerialPort_Normal { bnService = service };
                default: return null;
            }
        }

        /// <summary>
        /// 员工卡读卡器: 设了串口 (StaffCardTypeCom) 时为串口读卡器
        /// </summary>
        public static IStaffCardService CreateStaffCardService(string staffCardTypeCom)
        {
            // Any non-blank value creates the reader; the port text itself is not passed to it.
            return string.IsNullOrWhiteSpace(staffCardTypeCom) ? null : new StaffCardTypes.SerialPort_Normal();
        }

        /// <summary>
        /// 会员卡读卡器: 1 串口 (SerialPort_CoM), 2 明华 RF (memberCardTypeCom 的串口), 3 明华 U010 (各串口), 4 SURF; 其它不读卡
        /// </summary>
        public static IMemberCardService CreateMemberCardService(int memberCardType, string memberCardTypeCom)
        {
            // Only type 2 uses memberCardTypeCom; 0 and any other unlisted value give null.
            switch (memberCardType)
            {
                case 1: return new MemberCardTypes.SerialPort_Normal();
                case 2: return new MwRfCardReader { ComInfo = ComPorts(memberCardTypeCom) };
                case 3: return new MwU010CardReader();
                case 4: return new SURF();
                default: return null;
            }
        }

        /// <summary>
        /// "COM3,COM4" => { COM3: 3, COM4: 4 } (明华读卡器按端口号打开)
        /// </summary>
        public static Dictionary<string, short> ComPorts(string coms)
        {
            var ports = new Dictionary<string, short>();
            // Splits on commas or semicolons, drops empty parts and trims each one: "COM3; COM4,,"
            // gives "COM3" and "COM4".
            foreach (string com in (coms ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()))
            {
                // Whatever follows the first three characters is parsed, and the prefix is not
                // checked: "COM" alone fails the length test, "COMa" fails the parse, and
                // "COM99999" is outside the short range. All three are skipped.
                if (com.Length > 3 && short.TryParse(com.Substring(3), out short no))
                {
                    // Assigning through the indexer means a repeated port like "COM3,COM3" keeps
                    // one entry instead of throwing. The key keeps the text as written, e.g.
                    // "com3".
                    ports[com] = no;
                }
            }
            return ports;
        }
    }
}
