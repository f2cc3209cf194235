using System;
using System.ComponentModel;

namespace BN_Utils.Fixed
{
    /// <summary>
    /// 读卡结果 (交给 IHandCardExecute.Execute 的参数) 的键
    /// </summary>
    public static class TypeEnum
    {
        /// <summary>
        /// 读到的数据类别: 键为其 Description
        /// </summary>
        public enum DataType
        {
            [Description("handCard")]
            Card,
            [Description("room")]
            Room
        }

        /// <summary>
        /// 读卡结果中的项: 键为其名称
        /// </summary>
        public enum PolymerizationResult
        {
            CardNo,
            CardUid,
            Authority,
            RoomNo
        }

        /// <summary>
        /// 枚举值的 Description (没有时为其名称)
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr == null ? value.ToString() : attr.Description;
        }
    }
}
