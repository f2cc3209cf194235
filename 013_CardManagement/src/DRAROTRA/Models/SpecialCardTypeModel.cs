using System;

namespace DRAROTRA.Models
{
    /// <summary>
    /// 特殊卡种
    /// </summary>
    public class SpecialCardTypeModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public String id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public String name { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public String icons { get; set; }

        /// <summary>
        /// 背景
        /// </summary>
        public String backcolor { get; set; }

        /// <summary>
        /// 前景
        /// </summary>
        public String forecolor { get; set; }

        /// <summary>
        /// 儿童
        /// </summary>
        public Int32 child { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public Int32 sex { get; set; }

        /// <summary>
        /// 是否消费
        /// </summary>
        public Int32 is_consume { get; set; }

        /// <summary>
        /// 卡种名 (选择界面的写法)
        /// </summary>
        public String TypeName
        {
            // Writes through to name, so TypeName and name always match.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// BackColor, ForeColor and IconName are read-only aliases; set the lower-case fields to
        /// change them.
        /// </summary>
        public String BackColor
        {
            get { return backcolor; }
        }

        public String ForeColor
        {
            get { return forecolor; }
        }

        public String IconName
        {
            get { return icons; }
        }
    }
}
