/*
 * Supplies display texts by key from a fixed in-memory table, through the Main indexer of the
 * shared Instance.
 */
using System.Collections.Generic;

namespace BN_Base.Langs
{
    /// <summary>
    /// 提示文字 (按键取, 无此键时为键本身)
    /// </summary>
    public class StringResources
    {
        public static StringResources Instance { get; } = new StringResources();

        public Texts Main { get; } = new Texts(new Dictionary<string, string>
        {
            { "msg_member_not_exist", "会员不存在" },
            { "msg_member_not_exec", "已读取会员卡" },
            { "msg_query_member_container_mainCard_only22", "该卡为副卡, 请刷主卡查询" },
        });

        public class Texts
        {
            private readonly Dictionary<string, string> texts;

            public Texts(Dictionary<string, string> texts)
            {
                this.texts = texts;
            }

            /// <summary>
            /// An unknown key falls back to the key itself, so Main["x"] gives "x", and a null key
            /// gives null.
            /// </summary>
            public string this[string key] => key != null && this.texts.TryGetValue(key, out string text) ? text : key;
        }
    }
}
