/*
 * String and collection extensions, plus a door-card writer. DeserializeObject appends the rows of
 * a JSON array to an existing ObservableCollection. Composite sends a write command and its
 * parameter to the configured door-card driver (ReadDoorCardThread) and reports whether the write
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Comm;
using BN_Utils;
using Newtonsoft.Json;

namespace BN_Utils.Extends
{
    public static class KfExtends
    {
        /// <summary>
        /// 以 JSON 数组的行填入集合
        /// </summary>
        public static void DeserializeObject<T>(this ObservableCollection<T> list, string json)
        {
            // Null or empty JSON leaves the list unchanged. Otherwise existing items stay and the
            // parsed rows are appended in order, and JSON null adds nothing.
            if (string.IsNullOrEmpty(json))
                return;
            foreach (T item in JsonConvert.DeserializeObject<List<T>>(json) ?? new List<T>())
                list.Add(item);
        }

        public static bool IsEmpty(this string text)
        {
            // Whitespace-only text does not count as empty.
            return string.IsNullOrEmpty(text);
        }
    }
}

namespace BN_Utils.Data
{
    /// <summary>
    /// 门卡的写卡命令
    /// </summary>
    public enum AesCode
    {
        /// <summary>
        /// 制作入住卡
        /// </summary>
        Code51 = 51
    }

    /// <summary>
    /// 门卡发卡器 (设置的门卡驱动: ReadDoorCardThread)
    /// </summary>
    public class AcDevice_AES2
    {
        public static AcDevice_AES2 Default { get; } = new AcDevice_AES2();

        public Encoder ac21 { get; } = new Encoder();

        public class Encoder
        {
            /// <summary>
            /// 按命令写卡: param 为房卡参数 (房间与到期时间)
            /// </summary>
            public bool Composite(AesCode code, string param, string memo)
            {
                var reader = ReadDoorCardThread.ReadingDoorCardThread;
                if (reader == null)
                {
                    // memo is used only in this log line when no card writer is set.
                    LogHelper.Instance.Log("未设置门卡发卡器: " + memo);
                    return false;
                }
                var resp = new Dictionary<string, string>();
                // The command is sent as its number in text, e.g. Code51 becomes "51". The
                // driver's response dictionary is discarded, and only WriteDoor's result is
                // returned.
                return reader.WriteDoor(new Dictionary<string, string> { { "code", ((int)code).ToString() }, { "param", param } }, ref resp);
            }
        }
    }
}
