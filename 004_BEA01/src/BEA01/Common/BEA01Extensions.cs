/*
 * Provides small extension helpers for the checkout screens: JSON conversion through Json.NET,
 * lenient text-to-number conversion, dictionary text lookup and normalization of typed amounts.
 * The conversion helpers turn missing or unparsable input into a neutral value (null, empty text
 * or 0) rather than throwing, so callers compare against those values instead of catching. ForEach
 * walks a snapshot of the collection, so the action can change the collection it visits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace BEA01.Common
{
    /// <summary>
    /// 结账各界面用到的扩展写法
    /// </summary>
    public static class BEA01Extensions
    {
        /// <summary>
        /// 转为 JSON 文本
        /// </summary>
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// JSON 文本转为指定类型的对象
        /// </summary>
        public static object ToObject(this string json, Type type)
        {
            // Null or empty text gives null without calling Json.NET. Any other text is
            // deserialized into the given runtime type, so the caller casts the result.
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type);
        }

        /// <summary>
        /// 取键值的文本 (无此键时为空串)
        /// </summary>
        public static string TryGetString<TValue>(this IDictionary<string, TValue> dic, string key)
        {
            TValue value;
            // The null key check comes first because Dictionary.TryGetValue throws on a null key.
            // A missing key, a null dictionary or a stored null all give empty text.
            if (dic == null || key == null || !dic.TryGetValue(key, out value) || value == null)
            {
                return string.Empty;
            }
            // Non-null values go through ToString, so a boxed 5 becomes "5".
            return value.ToString();
        }

        /// <summary>
        /// 数值 (不是数时为 0)
        /// </summary>
        public static decimal ToDecimal(this object value)
        {
            decimal result;
            // Parses the value's text form: "12.50" gives 12.50m, while null or "abc" give 0m, so
            // 0 also stands for unparsable input.
            return value != null && decimal.TryParse(value.ToString(), out result) ? result : 0m;
        }

        /// <summary>
        /// 是否为空串
        /// </summary>
        public static bool IsEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// 输入的金额文本: 去掉空白, 全角数字与小数点转为半角
        /// </summary>
        public static string EnsureParsersNumber(this string str)
        {
            // Null stays null rather than becoming empty text.
            if (str == null)
            {
                return null;
            }
            // Only leading and trailing whitespace is trimmed; spaces inside the text stay.
            var chars = str.Trim().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Full-width digits are contiguous like ASCII ones, so subtracting the full-width
                // zero and adding '0' maps each to its half-width digit: "１２．５" becomes "12.5".
                if (chars[i] >= '０' && chars[i] <= '９')
                {
                    chars[i] = (char)(chars[i] - '０' + '0');
                }
                else if (chars[i] == '．')
                {
                    chars[i] = '.';
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// 是否为空或 "null"
        /// </summary>
        public static bool IsNullString(this string str)
        {
            // Whitespace-only text counts as empty, and the "null" test ignores case and
            // surrounding spaces, so " NULL " gives true.
            return string.IsNullOrWhiteSpace(str) || str.Trim().ToLower() == "null";
        }

        /// <summary>
        /// 转为数值 (不是数值时为 0)
        /// </summary>
        public static double ToDouble(this string str)
        {
            // Unparsable or empty text gives 0, the same as the text "0".
            return Global.ObjectToDouble(str);
        }

        /// <summary>
        /// 对集合中的每一项执行
        /// </summary>
        public static void ForEach<T>(this Collection<T> list, Action<T> action)
        {
            // Iterating a copy lets the action add to or remove from the collection without
            // breaking enumeration. Items removed during the loop are still visited.
            foreach (T item in new List<T>(list))
            {
                action(item);
            }
        }
    }
}
